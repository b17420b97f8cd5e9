/*
 * Editor-made asset describing one shelter: its name, hp, feather count, level, and five on/off
 * flags named after actions. The fields are private and read only through getters, so their values
 * come from the asset set up in the editor. ShelterManager finds an entry by comparing
 * GetShelterName with a search string.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Shelter",menuName = "MyData/CreateShelter")]

public class Shelter : ScriptableObject
{
    [SerializeField]
    private int hp;
    [SerializeField]
    private string shelterName;
    [SerializeField]
    private int fetherNum;
    [SerializeField]
    private int level;

    [SerializeField]
    private bool normalAttack;
    [SerializeField]
    private bool flyingDash;
    [SerializeField]
    private bool fireAttack;
    [SerializeField]
    private bool flyingAttack;
    [SerializeField]
    private bool waterWalk;

    public int GetHp()
    {
        return hp;
    }

    public int GetFeatherNum()
    {
        return fetherNum;
    }

    public string GetShelterName()
    {
        return shelterName;
    }

    public int GetLevel()
    {
        return level;
    }

    public bool GetNoamalAttack()
    {
        return normalAttack;
    }

    public bool GetFlyingDash()
    {
        return flyingDash;
    }

    public bool GetFireAttack()
    {
        return fireAttack;
    }

    public bool GetFlyingAttack()
    {
        return flyingAttack;
    }

    public bool GetWaterWalk()
    {
        return waterWalk;
    }
}
