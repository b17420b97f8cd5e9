/*
 * Editor-made asset holding one shop entry, a time value and the number of gems it needs, read
 * through two getters.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CrowShop",menuName = "MyData/CreateCrowShop")]
public class CrowShop : ScriptableObject
{
    [SerializeField]
    private int time;
    [SerializeField]
    private int needGem;

    public int GetTime()
    {
        return time;
    }

    public int GetNeedGem()
    {
        return needGem;
    }

}
