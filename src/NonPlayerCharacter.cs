using UnityEngine;

public class NonPlayerCharacter : MonoBehaviour
{
    public int questNum;
    //0:未解決 それ以外:解決済み
    public int state;

    void Awake()
    {
        state = SaveManager.instance.Load().solvedQuest[questNum];
    }
}
