/*
 * Plays a named conversation from StoryDataBase in a chat panel, line by line. StoryStart is a
 * coroutine that other scripts start on this component. StartEvent freezes the player and shows
 * the panel. Each entry is then typed out with DOTween, with its name and portrait shown and its
 * optional function sent to Master, and the Jump button advances to the next entry. Finally
 * EndEvent restores the player and the conversation's end function is sent. isPlaying is the flag
 * callers check so that a second conversation is not started on top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TalkEvent : MonoBehaviour
{
    [SerializeField] StoryDataBase dataBase;
    [SerializeField] GameObject chatPanel;
    [SerializeField] Text chatText;
    [SerializeField] Text character;
    [SerializeField] Image charaImage;

    [SerializeField] Player player;

    public bool isPlaying;

    [SerializeField] GameObject chooseSystem;

    //再生前にやること
    private void Start()
    {
        // Panel and choices start hidden; StartEvent and ChooseSystemShow are the only places in
        // this class that show them.
        chatPanel.SetActive(false);
        ChooseSystemClose();
        //調整用
        chatText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Jump"))
        {
            DOTween.IsTweening(chatText);
        }
    }

    //会話イベントを開始するメソッド
    public IEnumerator StoryStart(string name)
    {//会話開始の際のイベント
        StartEvent();

        //会話内容の代入とタイピングアニメーション終了を待つ
        for(int i=0;i<GetStoryShelter(name).storyList.Count;i++)
        {
            chatText.text = "";

            string chatstr = GetStoryShelter(name).storyList[i].GetText();
            // Duration is 0.1 s per character, so a 30-character line types in 3 s at constant
            // speed; the true argument is DOTween's rich-text option.
            chatText.DOText(chatstr, chatstr.Length * 0.1f, true).SetEase(Ease.Linear);

            //キャラ名と画像
            character.text = GetStoryShelter(name).storyList[i].GetCharacter();
            Sprite image = GetStoryShelter(name).storyList[i].GetSprite();
            //画像が指定されていないならなくす
            if(image == null)
            {
                charaImage.enabled = false;
            }
            else
            {
                charaImage.sprite = image;
                charaImage.enabled = true;
            }

            //文ごとに定義してある関数を呼び出し(入っていないならスキップ
            if (GetStoryShelter(name).storyList[i].GetFunction() != "")
            {//文字通り流れている会話の間に処理を行うので行動の順番に注意
                // SendMessage calls the method with that name on Master's GameObject, and it runs
                // while the line is still typing, before any Jump press.
                Master.instance.SendMessage(GetStoryShelter(name).storyList[i].GetFunction());
            }

            //会話中に行動されて会話がウインドウから外れることを防ぐために待つ
            yield return new WaitForSeconds(0.1f);
            // GetButtonDown is true only in the frame the button goes down, so this waits for a
            // new press rather than a held button.
            yield return new WaitUntil(() => Input.GetButtonDown("Jump"));

            // A press while typing shows the whole line and needs a second press to move on; a
            // press after typing has finished goes straight to the next entry.
            if (DOTween.IsTweening(chatText))
            {//一文の途中でシーンをクリックされたのならどこまでかかれているかに関わらず全文表示させる
                if(DOTween.IsTweening(chatText))
                {
                    chatText.text = chatstr;
                    // The full text is set before the tween is killed, so the line ends complete
                    // no matter how far the typing had got.
                    chatText.DOKill();
                }
                //DOKillすると一瞬表示されないので待ってからもう一度当たり判定
                yield return new WaitForSeconds(0.1f);
                yield return new WaitUntil(() => Input.GetButtonDown("Jump"));
            }
        }
        // EndEvent runs before the end function, so anything that function starts sees the panel
        // closed and isPlaying false.
        EndEvent();
        if(GetStoryShelter(name).GetEndFunction() != "")
        {
            Master.instance.SendMessage(GetStoryShelter(name).GetEndFunction());
        }
    }

    //決定ボタンの効果を変えるメソッド
    public void ShowDecideEvent(string chatStr, string charaName, Sprite image)
    {
        // Sets the panel contents at once, with no typing tween, and leaves isPlaying and the
        // panel's visibility unchanged.
        chatText.text = chatStr;
        character.text = charaName;
        charaImage.sprite = image;
    }

    //会話が始まる際のメソッド
    public void StartEvent()
    {
        isPlaying = true;

        player.CannotMove();//プレイヤー動かすな
        player.HideUI();//UI出すな
        chatPanel.SetActive(true);//チャットパネル出せ
    }

    //会話が終わる際のメソッド
    public void EndEvent()
    {
        player.CanMove();//プレイヤー動かしてOK
        player.ShowUI();//UI出してOK
        chatPanel.SetActive(false);//パネル消して
        isPlaying = false;
        // Any choice panel opened during the talk is hidden along with the chat panel.
        ChooseSystemClose();
    }

    //データ格納クラスを渡す
    public StoryShelter GetStoryShelter(string searchName)
    {
        // List.Find returns the first shelter with that name, or null when none matches;
        // StoryStart repeats this lookup on each use.
        return dataBase.GetStoryLists().Find(storyName => storyName.GetStoryName() == searchName);
    }

    //選択肢出現
    public void ChooseSystemShow()
    {
        chooseSystem.SetActive(true);
    }

    //選択肢消去
    public void ChooseSystemClose()
    {
        chooseSystem.SetActive(false);
    }
}
