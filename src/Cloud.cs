/*
 * Drifts a cloud along its own right axis. It grows to scale 10 unless it starts full size, then
 * shrinks and is destroyed once its x position passes the limit for the current scene. Scaling
 * runs in FixedUpdate, while movement and the destroy check run in Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cloud : MonoBehaviour
{
    /// <summary>
    /// There must be an entry at every build index where a cloud appears; a higher index throws.
    /// </summary>
    [SerializeField]
    private float[] destroyX = new float[] { 0, 280, 140, 210, 0, 140, 0};

    //初期状態で雲を出しておくか
    [SerializeField]
    private bool defaultCloud;

    [SerializeField]
    private float moveSpeed;
    //大きく変更するときはrigidbodyの移動速度を変えてやる
    [SerializeField]
    private float scaleChangeSpeed;

    private int sceneNum;

    //雲を小さくするか
    private bool smallStart;
    // Start is called before the first frame update
    void Start()
    {
        if (defaultCloud)
        {
            transform.localScale = new Vector3(10, 10, 10);
        } else
        {
            transform.localScale = new Vector3(0, 0, 0);
        }
        smallStart = false;
        // The active scene's number picks its limit from destroyX.
        sceneNum = SceneManager.GetActiveScene().buildIndex;
    }

    // Update is called once per frame
    void Update()
    {
        //移動
        transform.position += transform.right * moveSpeed * Time.deltaTime;

        //ある程度行ったら消滅のフラグ立て
        if (transform.position.x >= destroyX[sceneNum])
        {
            // Once set, the flag never clears, so the cloud keeps shrinking even if it later moves
            // back below the limit.
            smallStart = true;
        }

        //縮んだら消える
        if (smallStart && transform.localScale.x <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    //rigidbodyをつけたので物理毎フレームで大きさ管理
    private void FixedUpdate()
    {
        //最大大きさ
        if (transform.localScale.x <= 10
            && !smallStart 
            && !defaultCloud)
        {
            //一定の大きさまで拡大
            transform.localScale += new Vector3(scaleChangeSpeed, scaleChangeSpeed, scaleChangeSpeed)
                * Time.deltaTime;
        }

        //縮小
        if (smallStart)
        {
            // Scale can drop below zero on the last physics step. The Update check uses <= 0, so
            // the cloud is still destroyed.
            transform.localScale -= new Vector3(scaleChangeSpeed, scaleChangeSpeed, scaleChangeSpeed) 
                                        * Time.deltaTime;
        }
    }
}
