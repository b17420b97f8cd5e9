using UnityEngine;

public class MazeManager : MonoBehaviour
{
    private bool isClear;
    [SerializeField]private NonPlayerCharacter npc;
    // Start is called before the first frame update
    void Start()
    {
        // Evaluated once at Start, so a change to npc.state later in the scene is not seen here.
        CheckIsClear();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void CheckIsClear(){
        // Only state 0 counts as not cleared; any other value clears the maze.
        if(npc.state == 0){
            isClear = false;
            return;
        }
        isClear = true;
    }

    //画面外
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Once cleared, touching the edge no longer fades the player out.
            if(isClear){
                return;
            }
            
            FadeManager.FadeOut(5);
        }
    }
}
