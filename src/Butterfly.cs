/*
 * Moves the object around a horizontal circle of the given radius, centred on its starting point
 * and kept at the starting height. It turns the object to face the way it moved since the last
 * frame, and the animator's SmallMove flag picks the wing animation.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour
{
    //蝶々の左右移動
    [SerializeField]
    private float speed;

    [SerializeField]
    private float radius;

    //初期位置
    private Vector3 defPosition;
    //動いた後の位置
    private float x, z;

    [SerializeField]
    private bool move = true;

    //蝶々の軸移動
    private Vector3 latestPos;

    [SerializeField]
    [Tooltip("羽ばたきを少なくする")]
    private bool smallMove;

    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        if (move)
        {
            //Y座標を固定できるよう、Y座標を退避しておく
            defPosition = transform.position;
        }

        animator = GetComponent<Animator>();
        if (smallMove)
        {
            animator.SetBool("SmallMove",true);
        } else
        {
            animator.SetBool("SmallMove", false);
        }
    }

    // Update is called once per frame
    void Update()
    {

        //移動
        if (move)
        {
            // Sine on x and cosine on z trace a circle. At Time.time 0 the offset is (0, radius),
            // and speed is in radians per second.
            x = radius * Mathf.Sin(Time.time * speed);
            z = radius * Mathf.Cos(Time.time * speed);

            //XZ座標を書いて位置を更新
            transform.position = new Vector3(x + defPosition.x, 
                                             defPosition.y,
                                             z + defPosition.z);


            Vector3 velocity = transform.position - latestPos;
            latestPos = transform.position;
            // The threshold skips tiny or zero steps, for example when speed is zero, because
            // LookRotation needs a non-zero direction.
            if (velocity.magnitude > 0.01f)
            {
                transform.rotation = Quaternion.LookRotation(velocity);
            }

        }
    }
}
