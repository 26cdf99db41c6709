using UnityEngine;

/// <summary>
/// Copies the root fairy's delete key into getKey; once set it is never cleared here.
/// </summary>
public class Get_Director : MonoBehaviour
{

    // 親オブジェクト
    GameObject _parent;
    Rigidbody2D rigid2D;
    public Fariy_Controller F_Script;

    // コンポーネントに存在するfariyからのkeyを受け取る
    public int getKey;


    // 受け取ったgetDが「＝」１の処理
    public int GetgetKey()
    {
        return getKey;
    }

    // Start is called before the first frame update
    void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        // 親オブジェクトの取得
        _parent = transform.root.gameObject;

        // Requires Fariy_Controller on the root object.
        F_Script = _parent.GetComponent<Fariy_Controller>();
    }

    // Update is called once per frame
    void Update()
    {
        F_Script.GetDeleteKey();
        if (F_Script.GetDeleteKey() == 1)
        {
            getKey = 1;
            GetgetKey();
        }
    }
}
