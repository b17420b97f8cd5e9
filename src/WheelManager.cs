/*
 * Counts the WaterWheel instances that report active each frame. When all are active and mainStory
 * is 24, it starts the Stage5-4 talk and stops checking by leaving clear true. At any other story
 * value the count is reset and checked again next frame.
 */
using UnityEngine;

public class WheelManager : MonoBehaviour
{
    [SerializeField] TalkEvent talkEvent;
    [SerializeField] WaterWheel[] wheels;
    int activeNum;

    bool clear;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(clear)
        {//避難経路としてクリアしたら抜け出す
            return;
        }

        //水車が動いたリ動いていなかったりするので動かしておく場合はアクティブを消しておくこと
        foreach(var wheel in wheels)
        {
            if(wheel.active)
            {
                activeNum += 1;
            }
        }
        //全部が動いていたら通路開放
        if(activeNum == wheels.Length)
        {
            clear = true;
        }


        //0のままだったらずっと足してクラッシュするのを防ぐ
        if (clear)
        {
            if(SaveManager.instance.Load().mainStory == 24)
            {
                talkEvent.StartCoroutine("StoryStart", "Stage5-4");
                return;
            }
            clear = false;
            activeNum = 0;
            return;
        }

        // activeNum must be zeroed every frame because the foreach adds to it.
        activeNum = 0;

    }
}
