/*
 * Starts a conversation when the player is inside this trigger and presses Jump. The story name is
 * chosen by using the saved mainStory value as an index into storyName. Values past the end of the
 * array reuse the last name, and empty names start nothing. The save is reread on each press, so
 * progress made elsewhere changes what this character says without reloading the scene.
 */
using UnityEngine;

public class TalkableChara : MonoBehaviour
{
    int time;

    [SerializeField] string[] storyName;
    [SerializeField] TalkEvent talkEvent;

    // Start is called before the first frame update
    void Start()
    {
        time = CheckTime();    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private int CheckTime()
    {
        return SaveManager.instance.Load().mainStory;
    }

    private void SaveTime()
    {
        SaveData saveData = SaveManager.instance.Load();
        saveData.mainStory = time;
        SaveManager.instance.Save(saveData);
    }

    //会話イベントを開始させる
    private void OnTriggerStay(Collider other)
    {
        if (Input.GetButtonDown("Jump") && other.gameObject.tag == "Player")
        {
            //会話中はボタンを押して会話が進まないようにする
            if (talkEvent.isPlaying)
            {
                // A press during a running talk belongs to TalkEvent's advance logic, not to
                // starting a new talk.
                return;
            }

            //時間をセーブから取得
            time = CheckTime();

            //時間が配列の要素数を超えていたら最後の会話を出す
            if (time >= storyName.Length)
            {
                // With 5 names and mainStory at 7, index 4 is used; if that last name is empty,
                // nothing starts.
                if (storyName[storyName.Length - 1] != "") talkEvent.StartCoroutine("StoryStart", storyName[storyName.Length - 1]);
                return;
            }

            //会話が存在しなければreturn
            if (storyName[time] == "")
            {
                return;
            }
            //対城の番号があるならその会話を出す
            talkEvent.StartCoroutine("StoryStart", storyName[time]);
        }


    }
}
