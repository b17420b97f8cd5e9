using UnityEngine;

//ボスの氷の弾 寿命が来たら非アクティブにして使い回す
public class IceBall : MonoBehaviour
{
    public bool isHoming;
    [SerializeField] float speed = 10;
    [SerializeField] float turnSpeed = 2;
    [SerializeField] float lifeTime = 5;

    float time;

    void OnEnable()
    {
        time = 0;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > lifeTime)
        {
            gameObject.SetActive(false);
            return;
        }

        //プレイヤーの方へ曲がる
        if (isHoming)
        {
            Transform player = GameObject.FindGameObjectWithTag("Player").transform;
            Quaternion look = Quaternion.LookRotation(player.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, look, turnSpeed * Time.deltaTime);
        }
        transform.position += transform.forward * speed * Time.deltaTime;
    }
}
