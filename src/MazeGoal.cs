using UnityEngine;

public class MazeGoal : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The maze scene disables jumping for the Player as soon as it starts.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().cannotJump = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //目標点
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Load, modify and save the whole record so the other progress fields are kept.
            SaveData saveData = SaveManager.instance.Load();
            // Reaching the goal marks quest slot 3 as solved.
            saveData.solvedQuest[3] = 1;
            SaveManager.instance.Save(saveData);
        }
    }
}
