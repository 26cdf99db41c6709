/*
 * Builds the whole game scene in a fixed order and prints a text view of it for Program and the
 * tests. Build first empties the engine, because every new GameObject joins Engine.objects as it
 * is made. It then makes the prefabs, the player, the UI objects, the camera, the ground, the
 * three enemies with their death directors and spore generators, the bat and the fairy, and fills
 * the script fields with prefabs and named clips. Report reads the labels, the slider and every
 * remaining object. Body, Enemy, Child and Spore share the setup steps used by Build.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that the scripts of src/ look up by name and tag, as the editor would, and
/// tells what the player would see of it.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // This must come first. Clearing later would drop objects already made, and building twice
        // without it would leave two of each name, so Find would return the older copy.
        Engine.Reset();

        // Prefabs, out of the scene until Instantiate copies them
        var bullet = Engine.Prefab("bullet");
        bullet.tag = "Bullet";
        // The bullet is a trigger, so its contacts arrive as OnTriggerEnter2D rather than as a
        // collision. Gravity scale 0 keeps it from falling.
        Body(bullet, 0.75f, 0f, 0f, new Vector3(0.5f, 0.25f, 0)).GetComponent<Collider2D>().isTrigger = true;
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<BulletCountroller>();
        var exclamation = Engine.Prefab("exclamation");
        exclamation.AddComponent<SpriteRenderer>();
        var mushSpore = Spore("mush_spore", new Vector3(3f, 2f, 0));
        mushSpore.AddComponent<MushSpore_Controller>();
        var bossSpore = Spore("boss_spore", new Vector3(4f, 3f, 0));
        bossSpore.AddComponent<BossSpore_Controller>();
        var deathParticle = Engine.Prefab("death_particle");
        deathParticle.AddComponent<Death_Countroller>();

        var player = Body(new GameObject("Unitychan_Hundgun1_1"), 1f, 8f, 1f, new Vector3(0.5f, 1f, 0));
        player.tag = "Player";
        // The box is 1 high, so its bottom is at 0.5 - 0.5 = 0. That is the top of the ground,
        // whose box runs from -1 to 0.
        player.transform.position = new Vector3(0, 0.5f, 0);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        var playerScript = player.AddComponent<PlayerController>();
        playerScript.gun_SE = Clip("gun_SE");
        playerScript.damage_SE = Clip("damage_SE");
        playerScript.get_SE = Clip("get_SE");

        new GameObject("GameDirector").AddComponent<HPBarCtrl>();
        var slider = new GameObject("Slider").AddComponent<Slider>();
        slider.maxValue = 30;
        slider.value = 30;
        // AddComponent<Text>() returns the Text, and its gameObject then takes the controller, so
        // both sit on the one object named Player_hp.
        new GameObject("Player_hp").AddComponent<Text>().gameObject.AddComponent<Player_hpCtrl>();
        new GameObject("Score").AddComponent<Text>().gameObject.AddComponent<ScoreCtrl>();
        new GameObject("BulletGenerator").AddComponent<BulletGenerator>().bulletPrefab = bullet;
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0.7f, -10f);
        camera.AddComponent<CameraCountroller>();
        var ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        // A solid collider with no Rigidbody2D is what Engine.Physics lands bodies on. Its 400
        // width spans x from -200 to 200.
        ground.AddComponent<Collider2D>().size = new Vector3(400f, 1f, 0);

        var enemy1 = Enemy("Enemy1", "Enemy1", 7f, 1.5f, 1f, new Vector3(0.5f, 0.5f, 0));
        var e1Script = enemy1.AddComponent<Enemy1_Controller>();
        e1Script.exclamation = exclamation;
        e1Script.warning_SE = Clip("warning_SE");
        e1Script.damage_SE = Clip("damage_SE");
        // As a child, the director goes when the enemy is removed, because Engine.Remove also
        // takes every transform under the removed one. It sits at the enemy's position.
        Child(enemy1, "E1_DeathDirector").AddComponent<E1_DeathDirector>().DeathParticle = deathParticle;

        var mush = Enemy("mushroom_move1", "n_Mush", 17f, 3f, 1f, new Vector3(0.3f, 0.3f, 0));
        var mushScript = mush.AddComponent<Mush_Controller>();
        mushScript.exclamation = exclamation;
        mushScript.warning_SE = Clip("warning_SE");
        mushScript.damage_SE = Clip("damage_SE");
        Child(mush, "Mush_DeathDirector").AddComponent<Mush_DeathDirector>().DeathParticle = deathParticle;
        new GameObject("MushSporeGenerator").AddComponent<MushSporeGenerator>().mush_Spore = mushSpore;

        var boss = Enemy("boss_mushroom_move1", "b_Mush", 30f, 3.7f, 2f, new Vector3(0.3f, 0.3f, 0));
        var bossScript = boss.AddComponent<BossMush_Controller>();
        bossScript.exclamation = exclamation;
        bossScript.warning_SE = Clip("warning_SE");
        bossScript.damage_SE = Clip("damage_SE");
        Child(boss, "Boss_DeathDirector").AddComponent<Boss_DeathDirector>().DeathParticle = deathParticle;
        new GameObject("BossSporeGenerator").AddComponent<BossSporeGenerator>().boss_Spore = bossSpore;

        var bat = Body(new GameObject("Bat"), 1f, 1f, 0.13f, new Vector3(0.2f, 0.1f, 0));
        // As a trigger, the bat is skipped by landing, so it never stands on the ground.
        bat.GetComponent<Collider2D>().isTrigger = true;
        bat.transform.position = new Vector3(3f, 3f, 0);
        bat.AddComponent<SpriteRenderer>();
        bat.AddComponent<Bat_Controller>();

        var fairy = new GameObject("Fariy") { tag = "Fairy" };
        fairy.transform.position = new Vector3(-3f, 0.5f, 0);
        // The fairy has no Rigidbody2D, so it only meets colliders that have one. The engine skips
        // pairs where neither side has a body.
        var fairyCollider = fairy.AddComponent<Collider2D>();
        fairyCollider.size = new Vector3(0.5f, 0.5f, 0);
        fairyCollider.isTrigger = true;
        fairy.AddComponent<SpriteRenderer>();
        fairy.AddComponent<Fariy_Controller>();
        Child(fairy, "GetDirector").tag = "GetDirector";
        // No other object carries this tag, so the lookup returns the child made on the line
        // above.
        GameObject.FindGameObjectWithTag("GetDirector").AddComponent<Get_Director>();
    }

    // The labels, the slider and each live object: name, position, and "red" while tinted red.
    public static string Report()
    {
        var report = new StringBuilder($"frame {Engine.frame}: {Label("Player_hp")} | {Label("Score")} | slider {GameObject.Find("Slider").GetComponent<Slider>().value}\n");
        // Text and slider objects are already in the header line. Prefabs were taken out of
        // Engine.objects, so they never appear.
        foreach (var obj in Engine.Objects.Where(o => o.GetComponent<Text>() == null && o.GetComponent<Slider>() == null))
        {
            var p = obj.transform.position;
            var color = obj.GetComponent<SpriteRenderer>()?.color;
            // The invariant culture keeps the decimal point a dot. " red" needs exactly r 1, g 0,
            // b 0, with alpha ignored. An object without a SpriteRenderer gives a null color and
            // no mark.
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.00}, {2:0.00}){3}",
                obj.name, p.x, p.y, color is { r: 1f, g: 0f, b: 0f } ? " red" : ""));
        }
        return report.ToString();
    }

    static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Body(GameObject obj, float mass, float drag, float gravityScale, Vector3 size)
    {
        var body = obj.AddComponent<Rigidbody2D>();
        body.mass = mass;
        body.drag = drag;
        body.gravityScale = gravityScale;
        obj.AddComponent<Collider2D>().size = size;
        return obj;
    }

    // An enemy standing on the ground at x, at the scale its script gives it.
    static GameObject Enemy(string name, string tag, float x, float scale, float mass, Vector3 size)
    {
        var enemy = Body(new GameObject(name) { tag = tag }, mass, 1f, 1f, size);
        enemy.transform.localScale = new Vector3(scale, scale, scale);
        // Half the scaled box height puts the bottom on the ground top at 0. For Enemy1, 0.5 * 1.5
        // / 2 = 0.375.
        enemy.transform.position = new Vector3(x, size.y * scale / 2, 0);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<AudioSource>();
        return enemy;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Spore(string name, Vector3 area)
    {
        var spore = Engine.Prefab(name);
        // The engine tests this box against colliders to send OnParticleCollision. The emitter has
        // no collider of its own.
        spore.AddComponent<ParticleSystem>().size = area;
        spore.AddComponent<ParticleDamage>().damage_SE = Clip("damage_SE");
        return spore;
    }
}
