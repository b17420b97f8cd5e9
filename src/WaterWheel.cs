/*
 * Keeps a wheel locked until every object in keyIces is inactive. It then latches active, starts
 * the gate tween and, 1.5 s later, calls CallStory, which starts callStoryName if the saved
 * mainStory is 21. Once active, the wheel turns about world Y every frame and the key check is
 * skipped, so keys that reappear do not stop it. WheelManager reads active.
 */
using UnityEngine;
using DG.Tweening;

public class WaterWheel : MonoBehaviour
{
    [SerializeField] float rotateSpeed = 50;

    public bool active;

    [SerializeField] GameObject[] keyIces;
    [SerializeField] GameObject gate;

    [SerializeField] string callStoryName;
    [SerializeField] TalkEvent talkEvent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //アクティブになったら回る
        if (active)
        {
            // rotateSpeed is in degrees per second: at 50 the wheel turns 50° each second whatever
            // the frame rate.
            transform.Rotate(0, rotateSpeed * Time.deltaTime, 0, Space.World);
        }

        //鍵が外れても外れっぱなしになるためにする処理
        if (active)
        {
            return;
        }

        //鍵の検査
        int iceCount = 0;
        foreach(var iceKey in keyIces)
        {
            if(!iceKey.activeSelf)
            {
                iceCount += 1;
            }

        }

        //全部の鍵が外れてると回る
        if(iceCount >= keyIces.Length)
        {
            // The gate waits 1 s and then moves over 3 s, so the story call at 1.5 s comes while
            // it is moving. With an empty keyIces, a count of 0 already meets the length of 0 and
            // the wheel unlocks on its first frame.
            gate.transform.DOLocalMoveZ(3.329095f, 3, false).SetEase(Ease.InOutSine).SetDelay(1);
            Invoke("CallStory", 1.5f);

            active = true;
        }
        else
        {
            active = false;
        }
    }

    //会話を呼び出す
    void CallStory()
    {
        // If the story value is not 21 when the check runs, the talk is skipped, and because
        // active stays true it is never rechecked.
        if(SaveManager.instance.Load().mainStory == 21)
        {
            talkEvent.StartCoroutine("StoryStart", callStoryName);
        }
    }
}
