/*
 * Removes this enemy at start if its NPC quest is already recorded as solved. When the enemy is
 * disabled with zero hp, it marks the quest solved and saves.
 */
using UnityEngine;

public class SpecialEnemy : MonoBehaviour
{
    [SerializeField] NonPlayerCharacter npc;

    void Start()
    {
        if(SaveManager.instance.Load().solvedQuest[npc.questNum] != 0){
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable(){
        var enemyBird = GetComponent<EnemyBird>();
        // Requiring zero hp means deactivation while hp is nonzero does not count as a win.
        if(npc.state == 0 && enemyBird.hp == 0){
            npc.state = 1;
            var d = SaveManager.instance.Load();
            d.solvedQuest[npc.questNum] = 1;
            SaveManager.instance.Save(d);
            Debug.Log("OnDisable");
        }
    }
}
