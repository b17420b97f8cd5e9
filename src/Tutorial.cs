/*
 * Drives the tutorial by a step number kept in time and mirrored to the save's mainStory. Each
 * TutorialNEnd method, none of which is called from inside this class, sets the step to N+1, saves
 * it, and shows a hint or hides the panel. NextTutorialPlay, called by TutorialChild triggers,
 * plays the PlayableDirector whose index equals the current step. Start resumes the saved step by
 * playing its director, except at step 28. It also shows the owl feather only at steps 6 and 11.
 * The director array indices must match the save numbers the triggers check.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Current step; read from mainStory in Start and written back by every End method and by
    /// NextTutorialPlay.
    /// </summary>
    int time;
    /// <summary>
    /// Element N is the timeline for step N; null elements and steps past the end are allowed and
    /// play nothing.
    /// </summary>
    [SerializeField] PlayableDirector[] directors;

    [SerializeField] GameObject tutorialPanel;
    [SerializeField] Text turorialText;

    //梟の羽
    [SerializeField] GameObject owlFeather;
    // Start is called before the first frame update
    void Start()
    {
        tutorialPanel.SetActive(false);

        time = CheckTime();
        //最初だけ自動的に始まる
        if (time != 28)
        {
            // Step 28 is saved by Tutorial27End right before it plays its own director, so
            // reloading there does not replay it; every other step restarts its director on load.
            TimelinePlay();
        }

        //梟の羽があるとき
        if(owlFeather != null)
        {
            //チュートリアル6(奈落を出現させるミッションの説明)　11(計算コンビネーションの説明) で出現させる
            if(time == 6 ||time == 11)
            {
                // Steps 6 and 11 are the values saved by Tutorial5End and Tutorial10End, which
                // also show the feather, so a reload at those steps restores it.
                owlFeather.SetActive(true);
            }
            else
            {
                owlFeather.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Tutorial0End()
    {
        Debug.Log("Tutorial0End呼び出し成功");
        time = 1;
        // The step is saved before the panel changes, so the save already holds the new step while
        // the hint is on screen.
        SaveTime();
        turorialText.text = "WASD または 左スティックで移動できます。マウスまたは右スティックでカメラを動かせます。";
        tutorialPanel.SetActive(true);
    }

    void Tutorial1End()
    {
        Debug.Log("EndTutorial1呼び出し成功");
        time = 2;
        SaveTime();
        turorialText.text = "スペースキー または Aボタンでジャンプできます。";
        tutorialPanel.SetActive(true);
    }

    void Tutorial2End()
    {
        Debug.Log("EndTutorial2呼び出し成功");
        time = 3;
        SaveTime();
        turorialText.text = "ジャンプ中にもう一度ジャンプすることで飛ぶことができます 飛行中はスタミナが減っていきます。";
        tutorialPanel.SetActive(true);
    }

    void Tutorial3End()
    {
        Debug.Log("EndTutorial3呼び出し成功");
        time = 4;
        SaveTime();
        turorialText.text = "左クリック または Bボタンで攻撃できます。";
        tutorialPanel.SetActive(true);
    }

    void Tutorial4End()
    {
        Debug.Log("EndTutorial4呼び出し成功");
        time = 5;
        SaveTime();
        // Steps without a hint hide the panel, which clears any hint left from the previous step.
        tutorialPanel.SetActive(false);
    }

    void Tutorial5End()
    {
        Debug.Log("EndTutorial5呼び出し成功");
        time = 6;
        SaveTime();
        turorialText.text = "飛行中に スペースキー または A で加速できます。";
        tutorialPanel.SetActive(true);
        // Feather appears together with the step-6 hint; Start restores it the same way on reload.
        owlFeather.SetActive(true);
    }

    void Tutorial6End()
    {
        Debug.Log("EndTutorial6呼び出し成功");
        time = 7;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial7End()
    {
        Debug.Log("EndTutorial7呼び出し成功");
        time = 8;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial8End()
    {
        Debug.Log("EndTutorial8呼び出し成功");
        time = 9;
        SaveTime();
        turorialText.text = "右クリック または LBボタンで火を吹けます。氷や雪に当てると溶かせます。";
        tutorialPanel.SetActive(true);
    }

    void Tutorial9End()
    {
        Debug.Log("EndTutorial9呼び出し成功");
        time = 10;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial10End()
    {
        Debug.Log("EndTutorial10呼び出し成功");
        time = 11;
        SaveTime();
        // Feather is shown again for step 11 without a hint; Start does the same on reload.
        owlFeather.SetActive(true);
        tutorialPanel.SetActive(false);
    }

    void Tutorial11End()
    {
        Debug.Log("EndTutorial11呼び出し成功");
        time = 12;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial12End()
    {
        Debug.Log("EndTutorial12呼び出し成功");
        time = 13;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial13End()
    {
        Debug.Log("EndTutorial13呼び出し成功");
        time = 14;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial14End()
    {
        Debug.Log("EndTutorial14呼び出し成功");
        time = 15;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial15End()
    {
        Debug.Log("EndTutorial15呼び出し成功");
        time = 16;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial16End()
    {
        Debug.Log("EndTutorial16呼び出し成功");
        time = 17;
        SaveTime();
        turorialText.text = "空中でも左クリック または Bボタンで攻撃できます。";
        tutorialPanel.SetActive(true);
    }

    void Tutorial17End()
    {
        Debug.Log("EndTutorial17呼び出し成功");
        time = 18;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial18End()
    {
        Debug.Log("EndTutorial18呼び出し成功");
        time = 19;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial19End()
    {
        Debug.Log("EndTutorial19呼び出し成功");
        time = 20;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial20End()
    {
        Debug.Log("EndTutorial20呼び出し成功");
        time = 21;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial21End()
    {
        Debug.Log("EndTutorial21呼び出し成功");
        time = 22;
        SaveTime();
        tutorialPanel.SetActive(false);
    }
    void Tutorial22End()
    {
        Debug.Log("EndTutorial22呼び出し成功");
        time = 23;
        SaveTime();
        tutorialPanel.SetActive(false);
    }
    void Tutorial23End()
    {
        Debug.Log("EndTutorial23呼び出し成功");
        time = 24;
        SaveTime();
        turorialText.text = "水に触れると自動でスタミナを消費してバリアを展開します。バリアがある間はダメージを受けません。";
        tutorialPanel.SetActive(true);
    }
    void Tutorial24End()
    {
        Debug.Log("EndTutorial24呼び出し成功");
        time = 25;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial25End()
    {
        Debug.Log("EndTutorial25呼び出し成功");
        time = 26;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial26End()
    {
        Debug.Log("EndTutorial26呼び出し成功");
        time = 27;
        SaveTime();
        tutorialPanel.SetActive(false);
    }

    void Tutorial27End()
    {
        Debug.Log("EndTutorial27呼び出し成功");
        time = 28;
        SaveTime();
        tutorialPanel.SetActive(false);
        // The only End method that plays a director itself: with time at 28, directors[28] plays
        // if the array is long enough and that slot is filled.
        TimelinePlay();
    }


    //セーブされたタイムを返す
    private int CheckTime()
    {
        // Reads the save on every call instead of using a cached copy.
        return SaveManager.instance.Load().mainStory;
    }
    //セーブ
    private void SaveTime()
    {
        SaveData saveData = SaveManager.instance.Load();
        saveData.mainStory = time;
        SaveManager.instance.Save(saveData);
    }

    /// <summary>
    /// 今のタイムで再生　トリガーから呼び出され、セーブファイルを更新する
    /// またパネルが見えていたら消す
    /// </summary>
    public void NextTutorialPlay()
    {
        // Plays the director for the step already in time, which the last End method set; the step
        // is not advanced here. After Tutorial1End sets 2, a trigger plays directors[2].
        TimelinePlay();
        tutorialPanel.SetActive(false);

        // Writes this class's time over mainStory, so any value saved elsewhere since the last End
        // method is replaced.
        SaveData saveData = SaveManager.instance.Load();
        saveData.mainStory = time;
        SaveManager.instance.Save(saveData);

        Debug.Log("NextTutorialPlay呼び出し成功");
    }

    //クラスを呼び出した時点でインデックスが対応した処理を行えるようにするメソッドなのでセーブ番号をTutorialのお題と対応させておく　ここを変更してもセーブ番号(TutorialChild.num)を変更しなければ問題は起きないはず
    private void TimelinePlay()
    {
        // Out-of-range or empty slots return quietly, so not every step needs a timeline.
        if (time < directors.Length)
        {
            if (directors[time] == null)
            {
                return;
            }
            directors[time].Play();
        }

    }

    /// <summary>
    /// スタッフロールを呼びだす
    /// </summary>
    public void GotoStaffRoll()
    {
        FadeManager.FadeOut(8);
    }
}
