using UnityEngine;

public class EnemyBird : MonoBehaviour
{
    public int hp = 3;

    //プレイヤーか炎に当たるとHPが減り、0でいなくなる
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Fire")
        {
            hp -= 1;
            if (hp <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
