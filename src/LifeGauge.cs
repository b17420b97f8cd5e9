/*
 * Shows life as one spawned icon per point under this object; SetLifeGauge rebuilds the icons and
 * SetLifeDamage removes some.
 */
using UnityEngine;

public class LifeGauge : MonoBehaviour
{

    [SerializeField]private GameObject lifeObj;

    public void SetLifeGauge(int life)
    {
        for(int i = 0; i < transform.childCount;i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        for(int i = 0;i < life;i++)
        {
            Instantiate(lifeObj,transform);
        }
    }

    public void SetLifeDamage(int damage)
    {
        for(int i = 0;i < damage;i++)
        {
            // Destroy waits until frame end, so child indices stay valid during this loop.
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
