/*
 * Counts how many of the configured itemsNum IDs appear in the save's gotItem list. When the count
 * is exactly three, the next Update sends TutorialStoryEnd to Master, unless the saved mainStory
 * is already 19 or more.
 */
using UnityEngine;

public class AthleticManager : MonoBehaviour
{
    private int clearAthleticNum;
    [SerializeField]
    private int[] itemsNum;
    private bool isClear;

    void Start()
    {
        CheckIsClear();
    }
    void Update()
    {
        if (isClear)
        {
            isClear = false;
            if (SaveManager.instance.Load().mainStory >= 19)
            {
                return;
            }
            Master.instance.SendMessage("TutorialStoryEnd");
        }
    }

    /// <summary>
    /// Every matching pair adds one, so an ID that appears twice in gotItem counts twice. Any total
    /// other than three resets the counter to zero.
    /// </summary>
    public void CheckIsClear()
    {
        SaveData _saveData = SaveManager.instance.Load();
        for (int i = 0; i < itemsNum.Length; i++)
        {
            for (int j = 0; j < _saveData.gotItem.Count; j++)
            {
                if (_saveData.gotItem[j] == itemsNum[i])
                {
                    clearAthleticNum++;
                }
            }
        }
        Debug.Log(clearAthleticNum);

        if (clearAthleticNum == 3)
        {
            isClear = true;
        }
        else
        {
            clearAthleticNum = 0;
            isClear = false;
        }
    }
}
