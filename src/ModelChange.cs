/*
 * On start, reads the saved main story progress and shows either the original object or its
 * replacement, switching once progress reaches changeStoryNum (type 0) or only while it equals it
 * exactly (type 1).
 */
using UnityEngine;

public class ModelChange : MonoBehaviour
{
    [SerializeField][Tooltip("0 : 以降ずっと \n 1 : その時だけ")]private int type;        //0~n以降ずっと　1:その時だけ

    //変更元
    [SerializeField]private GameObject originalObj;

    //変更先
    [SerializeField]private GameObject changeObj;

    //変更タイミング
    [SerializeField]private int changeStoryNum;

    // Start is called before the first frame update
    void Start()
    {
        SaveData saveData = SaveManager.instance.Load();

        // Any type other than 0 or 1 leaves both objects as they were set in the scene.
        if(type == 0)
        {
            if(saveData.mainStory >= changeStoryNum)
            {
                originalObj.SetActive(false);
                changeObj.SetActive(true);
            }
            else
            {
                originalObj.SetActive(true);
                changeObj.SetActive(false);
            }
        }
        else if(type == 1)
        {
            // For changeStoryNum 3 and progress 5, type 0 shows changeObj, but this branch shows
            // originalObj again.
            if(saveData.mainStory == changeStoryNum)
            {
                originalObj.SetActive(false);
                changeObj.SetActive(true);
            }
            else
            {
                originalObj.SetActive(true);
                changeObj.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
