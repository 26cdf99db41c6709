/*
 * Drives each game job through the scene Scene.Build makes and checks positions, velocities, HP,
 * tints and sounds. xUnit makes a new instance for every test, so the constructor rebuilds the
 * scene and each test starts at frame 0 with 30 HP. The engine, the console and the input are
 * static and shared, so the assembly attribute keeps tests from running at once. The helpers read
 * state by object name. Sounds counts the lines the AudioSource stub writes to the captured
 * console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, each driven with keys through the scene that example/ builds.
/// </summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Console.SetOut is process-wide. The output keeps growing for the whole test, so every
        // Sounds count is a running total.
        Console.SetOut(output);
        Scene.Build();
    }

    static Transform Player => GameObject.Find("Unitychan_Hundgun1_1").transform;

    static float Hp => GameObject.Find("Slider").GetComponent<Slider>().value;

    static GameObject[] All(string name) => Engine.Objects.Where(o => o.name == name).ToArray();

    static Vector3 Velocity(string name) => GameObject.Find(name).GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// The stub's SpriteRenderer starts white with g 1, so a green of 0 marks the red tint.
    /// </summary>
    static bool Red(GameObject obj) => obj.GetComponent<SpriteRenderer>().color.g == 0f;

    int Sounds(string clip) => output.ToString().Split(Environment.NewLine).Count(l => l == "sound: " + clip);

    /// <summary>
    /// Z is held for one frame and then released, so every shot is a fresh press. For example,
    /// Shoot(7, 10) runs 70 frames with 7 presses.
    /// </summary>
    static void Shoot(int shots, int every)
    {
        for (int i = 0; i < shots; i++)
        {
            Engine.Run(1, KeyCode.Z);
            Engine.Run(every - 1);
        }
    }

    // Runs with the keys held until the condition holds; false if it never does.
    static bool RunUntil(Func<bool> condition, params KeyCode[] keys)
    {
        // 600 frames is 10 seconds at 1/60 s a frame.
        for (int i = 0; i < 600; i++)
        {
            Engine.Run(1, keys);
            if (condition())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only x is compared. The distance counts from any object of that name.
    /// </summary>
    static bool Near(string name, float distance) =>
        All(name).Any(o => Mathf.Abs(o.transform.position.x - Player.position.x) <= distance);

    // Runs right until the player reaches the thing; the HP lost in the frame it does.
    static float LostOnReaching(string name, float distance)
    {
        for (int i = 0; i < 600; i++)
        {
            // HP is read before the frame, so the difference is what the reaching frame cost. The
            // result is 0 if the thing is never reached within 600 frames.
            float hp = Hp;
            Engine.Run(1, KeyCode.RightArrow);
            if (Near(name, distance))
            {
                return hp - Hp;
            }
        }
        return 0f;
    }

    [Fact]
    public void ArrowsRunThePlayerAndTurnItsSprite()
    {
        Engine.Run(30, KeyCode.RightArrow);
        Assert.True(Player.position.x > 2f);
        Assert.Equal(1f, Player.localScale.x);
        float x = Player.position.x;
        Engine.Run(60, KeyCode.LeftArrow);
        Assert.True(Player.position.x < x);
        Assert.Equal(-1f, Player.localScale.x);
    }

    [Fact]
    public void UpJumpsOnlyFromStandingAndThePlayerLands()
    {
        // An empty frame first lets Start run and leaves Up unheld, so the next frame counts Up as
        // a fresh press.
        Engine.Run(1);
        Engine.Run(1, KeyCode.UpArrow);
        Engine.Run(10);
        Assert.True(Player.position.y > 0.6f);
        float rising = Velocity("Unitychan_Hundgun1_1").y;
        // Up pressed in mid-air must not lift the player. The speed keeps falling under gravity
        // instead.
        Engine.Run(1, KeyCode.UpArrow);
        Engine.Run(1);
        Assert.True(Velocity("Unitychan_Hundgun1_1").y < rising);
        Engine.Run(60);
        Assert.Equal(0f, Velocity("Unitychan_Hundgun1_1").y);
        // Landing snaps the bottom to the ground top, so the centre returns to 0.5 within three
        // decimals.
        Assert.Equal(0.5f, Player.position.y, 3);
        Engine.Run(1, KeyCode.UpArrow);
        Engine.Run(10);
        Assert.True(Player.position.y > 0.6f);
    }

    [Fact]
    public void ZFiresOneBulletFromTheHandTheWayThePlayerFaces()
    {
        Engine.Run(1);
        Engine.Run(1, KeyCode.Z);
        Assert.Equal(1, Sounds("gun_SE"));
        var bullet = Assert.Single(All("bullet")).transform;
        Assert.Equal(Player.position.x, bullet.position.x);
        Assert.Equal(Player.position.y + 0.08f, bullet.position.y, 4);
        // The bullet lives 20 frames after firing: it is still present after 1 + 18 frames and
        // gone after the next one.
        Engine.Run(18);
        Assert.True(bullet.position.x > 2.5f);
        Assert.Single(All("bullet"));
        Engine.Run(1);
        Assert.Empty(All("bullet"));

        // Left is held alone first, so the player has turned before Z is pressed.
        Engine.Run(1, KeyCode.LeftArrow);
        Engine.Run(1, KeyCode.LeftArrow, KeyCode.Z);
        Engine.Run(1);
        Assert.True(Velocity("bullet").x < 0f);
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        Engine.Run(40, KeyCode.RightArrow);
        Engine.Run(1, KeyCode.UpArrow);
        Engine.Run(5);
        var camera = GameObject.Find("Main Camera").transform.position;
        Assert.Equal(Player.position.x, camera.x);
        Assert.Equal(Player.position.y + 0.2f, camera.y);
    }

    [Fact]
    public void Enemy1PatrolsThenWarnsAndChargesTheNearPlayer()
    {
        Engine.Run(140);
        Assert.True(Velocity("Enemy1").x > 0f);
        Engine.Run(40);
        Assert.True(Velocity("Enemy1").x < 0f);
        Engine.Run(150);
        Assert.True(Velocity("Enemy1").x > 0f);
        Assert.Empty(All("exclamation"));

        // The exclamation appears one frame after the player comes within 3 of Enemy1.
        Assert.True(RunUntil(() => Near("Enemy1", 3f), KeyCode.RightArrow));
        Engine.Run(1);
        Assert.NotEmpty(All("exclamation"));
        Assert.True(RunUntil(() => Velocity("Enemy1").x < -1f));
        Assert.True(Near("Enemy1", 3f));
        Assert.Equal(1, Sounds("warning_SE"));
        Assert.True(RunUntil(() => Hp < 30f));
        float charging = Velocity("Enemy1").x;
        Engine.Run(1);
        // A hit pushes the charging enemy's x velocity up by more than 2 in one frame.
        Assert.True(Velocity("Enemy1").x - charging > 2f);
    }

    [Fact]
    public void EightBulletsKillEnemy1()
    {
        var enemy = GameObject.Find("Enemy1");
        Engine.Run(30, KeyCode.RightArrow);
        Engine.Run(30);
        Engine.Run(1, KeyCode.Z);
        Assert.True(RunUntil(() => Sounds("damage_SE") == 1));
        Assert.Empty(All("bullet"));
        Engine.Run(15);
        Assert.True(Red(enemy));
        Engine.Run(3);
        Assert.False(Red(enemy));

        Shoot(7, 10);
        // The player's and the enemy's damage_SE are the same clip. Taking one sound off per HP
        // the player lost leaves the 8 bullet hits.
        Assert.Equal(8, Sounds("damage_SE") - (30 - Hp));
        Assert.Null(GameObject.Find("Enemy1"));
        var particle = All("death_particle").First().transform.position;
        Assert.True(Mathf.Abs(particle.x - enemy.transform.position.x) < 0.2f);
        // The particle is still there 100 frames after the kill and gone 25 frames later.
        Engine.Run(100);
        Assert.NotEmpty(All("death_particle"));
        Engine.Run(25);
        Assert.Empty(All("death_particle"));
    }

    [Fact]
    public void TheMushroomFacesThePlayerThrowsSporesAndDiesOfEightBullets()
    {
        var mush = GameObject.Find("mushroom_move1");
        Assert.True(RunUntil(() => Near("mushroom_move1", 4.5f), KeyCode.RightArrow));
        var first = Assert.Single(All("mush_spore"));
        // The spore is thrown from the mushroom's own x.
        Assert.Equal(mush.transform.position.x, first.transform.position.x);
        Engine.Run(90);
        Assert.Equal(3f, mush.transform.localScale.x);
        Engine.Run(80);
        Assert.Equal(3f, mush.transform.localScale.x);
        Assert.Single(All("mush_spore"));
        Engine.Run(20);
        Assert.Equal(2, All("mush_spore").Length);
        Engine.Run(60);
        Assert.DoesNotContain(first, Engine.Objects);

        // Eight shots ten frames apart, then 15 more frames so the last bullet can arrive.
        Shoot(8, 10);
        Engine.Run(15);
        Assert.Null(GameObject.Find("mushroom_move1"));
        var particle = All("death_particle").First().transform.position;
        Assert.True(Mathf.Abs(particle.x - mush.transform.position.x) < 0.2f);
    }

    [Fact]
    public void TheBossPatrolsThrowsSporesWhereverThePlayerIsAndCharges()
    {
        var boss = GameObject.Find("boss_mushroom_move1").transform;
        Engine.Run(250);
        var first = Assert.Single(All("boss_spore"));
        Assert.True(Mathf.Abs(first.transform.position.x - boss.position.x) < 0.2f);
        Assert.True(Velocity("boss_mushroom_move1").x > 0f);
        Engine.Run(240);
        Assert.Equal(2, All("boss_spore").Length);
        Engine.Run(150);
        Assert.True(Velocity("boss_mushroom_move1").x < 0f);
        Engine.Run(100);
        Assert.DoesNotContain(first, Engine.Objects);
        Assert.Equal(2, All("boss_spore").Length);

        Assert.True(RunUntil(() => Near("boss_mushroom_move1", 3f), KeyCode.RightArrow));
        Assert.True(RunUntil(() => Velocity("boss_mushroom_move1").x < -1f));
    }

    [Fact]
    public void ThirtyBulletsKillTheBossEvenWhenTheyComeEveryTenFrames()
    {
        Assert.True(RunUntil(() => Near("boss_mushroom_move1", 3f), KeyCode.RightArrow));
        Engine.Run(30);
        // Twenty-nine hits leave the boss alive and the thirtieth kills it.
        Shoot(29, 10);
        Assert.NotNull(GameObject.Find("boss_mushroom_move1"));
        Shoot(1, 10);
        Engine.Run(5);
        Assert.Null(GameObject.Find("boss_mushroom_move1"));
        Assert.NotEmpty(All("death_particle"));
    }

    [Fact]
    public void TheBatFlapsEveryFifthOfASecondAndTurnsEveryThreeSeconds()
    {
        var bat = GameObject.Find("Bat").transform;
        Engine.Run(1);
        int flaps = 0;
        // Gravity lowers the bat's y velocity every frame, so a frame where it rises is a flap.
        // Five flaps in 60 frames is one every 12 frames, or 1/5 s.
        for (int i = 0; i < 60; i++)
        {
            float vy = Velocity("Bat").y;
            Engine.Run(1);
            flaps += Velocity("Bat").y > vy ? 1 : 0;
        }
        Assert.Equal(5, flaps);
        Engine.Run(110);
        Assert.True(Velocity("Bat").x > 0f);
        // The bat's x scale is -3 while it flies right and 3 while it flies left.
        Assert.Equal(-3f, bat.localScale.x);
        Engine.Run(30);
        Assert.True(Velocity("Bat").x < 0f);
        Assert.Equal(3f, bat.localScale.x);
        Engine.Run(600);
        Assert.True(bat.position.y > 2f);
    }

    [Fact]
    public void TouchingEnemy1CostsOneHpAndTintsThePlayerRedForHalfASecond()
    {
        var label = GameObject.Find("Player_hp").GetComponent<Text>();
        Engine.Run(1);
        Assert.Equal("HP 30/30", label.text);
        Assert.True(RunUntil(() => Hp < 30f, KeyCode.RightArrow));
        Assert.Equal(29f, Hp);
        Assert.Equal("HP 29/30", label.text);
        Assert.Equal(1, Sounds("damage_SE"));
        Assert.True(Red(Player.gameObject));
        // The tint holds through the hit frame and the 28 after it, then clears, about half a
        // second at 1/60 s.
        Engine.Run(28);
        Assert.True(Red(Player.gameObject));
        Engine.Run(1);
        Assert.False(Red(Player.gameObject));
    }

    [Fact]
    public void TheMushroomItsSporesAndTheBossCostOneHpEachAndAHitAtZeroRefills()
    {
        // Each distance is the sum of the two half-widths, player 0.25 plus the other box. Enemy1:
        // 0.25 + 0.5 * 1.5 / 2 = 0.625. Spore: 0.25 + 3 / 2 = 1.75. Mushroom: 0.25 + 0.3 * 3 / 2 =
        // 0.7. Boss: 0.25 + 0.3 * 3.7 / 2 = 0.805. The player runs on from wherever the previous
        // reach left it.
        Assert.Equal(1f, LostOnReaching("Enemy1", 0.625f));
        Assert.Equal(1f, LostOnReaching("mush_spore", 1.75f));
        Assert.Equal(1f, LostOnReaching("mushroom_move1", 0.7f));
        Assert.Equal(1f, LostOnReaching("boss_mushroom_move1", 0.805f));

        var hpBar = GameObject.Find("GameDirector").GetComponent<HPBarCtrl>();
        // This drains HP straight through the script down to 0. The extra decrease at 0 must
        // refill the bar to 30.
        while (hpBar.Player_Hp > 0f)
        {
            hpBar.HP_Decrease();
        }
        hpBar.HP_Decrease();
        Assert.Equal(30f, Hp);
    }

    [Fact]
    public void WalkingIntoTheFairyFromTheStartScoresTen()
    {
        // Main rebuilds the scene and runs 1, 30 and 10 frames, reporting after frames 1, 31 and
        // 41. It stops when ReadLine returns null at the end of the input. The fairy at x -3 must
        // be gone from the report at frame 31 onward.
        Console.SetIn(new StringReader("1\n30 Left\n10\n"));
        Program.Main();
        var text = output.ToString();
        Assert.Contains("frame 1: HP 30/30 | Score: 0 | slider 30", text);
        Assert.Equal(1, Sounds("get_SE"));
        Assert.Contains("frame 41: HP 30/30 | Score: 10 |", text);
        Assert.DoesNotContain("Fariy", text.Substring(text.IndexOf("frame 31")));
    }
}
