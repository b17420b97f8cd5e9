using UnityEngine;

//TutorialとTalkEventと同じオブジェクトに付け、名前で送られるストーリーの関数を受け取らせる
public class Master : MonoBehaviour
{
    public static Master instance;

    void Awake()
    {
        instance = this;
    }

    //今のチュートリアルを終わらせる(AthleticManagerから呼ばれる)
    void TutorialStoryEnd()
    {
        SendMessage("Tutorial" + SaveManager.instance.Load().mainStory + "End");
    }
}
