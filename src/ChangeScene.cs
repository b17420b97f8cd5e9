/*
 * Fades to another scene when the Player collides with this object, but only once the saved
 * mainStory has reached showMainStoryNum. The target scene number is written into the save data
 * and saved.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    //1が1-1
    [SerializeField]
    private int nextSceneNum;
    [SerializeField]
    private int showMainStoryNum;
    void Start()
    {
        if (SaveManager.instance.Load().mainStory >= showMainStoryNum)
        {
            this.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //コライダーに当たってその後シーンに移行
    private void OnCollisionEnter(Collision collision)
    {
        //セーブ読み取り
        SaveData _saveData = SaveManager.instance.Load();

        if (collision.gameObject.tag == "Player"
            && _saveData.mainStory >= showMainStoryNum)
        {
            //遷移先のシーンナンバー登録
            FadeManager.FadeOut(nextSceneNum);
            // Stored right after the fade is started, so the save records the scene being entered.
            _saveData.sceneNum = nextSceneNum;
            //セーブ
            SaveManager.instance.Save(_saveData);
            
        }

    }
}
