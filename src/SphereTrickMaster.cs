/*
 * Watches four SphereTrick components and treats the puzzle as solved when all four report state
 * 1. The first time it is solved, it records the clear in the save, plays the first clip and the
 * animation, and runs SuccessAnime. That coroutine freezes the player, hides the UI and switches
 * to the virtual camera, then restores all three five seconds later. If the save already marks the
 * puzzle cleared, Start plays the animation at once, and finish keeps the success step from ever
 * running again. Animation and AudioSource must be on the same object, and clips needs at least
 * two entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class SphereTrickMaster : MonoBehaviour
{
    [SerializeField] Player player;
    [SerializeField] CinemachineVirtualCamera virtualCamera;

    [SerializeField] SphereTrick[] spheres;

    public bool sphereSuccess;
    private bool finish;

    Animation animation;
    AudioSource audio;

    [SerializeField] AudioClip[] clips;

    // Start is called before the first frame update
    void Start()
    {
        animation = GetComponent<Animation>();
        audio = GetComponent<AudioSource>();
        //カメラ切っておく
        virtualCamera.enabled = false;

        SaveData saveData = SaveManager.instance.Load();
        // finish is the once-only guard: when it is loaded as true, the success branch in Update
        // never fires.
        finish = saveData.shereTrickClear;
        if (finish)
        {//クリアしているならクリアした状態でスタートする
            animation.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //SphereTrickの中のstateを調べて、それを足して4(つまりそれぞれが0か1なので4になるならOK)にもできるが、
        //オブジェクトが増えたからと言って配列で囲うための処理が増えるので4つという前提で書く

        //変数を一時的にし、for文を使う方法もあるが上手く比較できている

        if (spheres[0].state + spheres[1].state + spheres[2].state + spheres[3].state == 4)
        {
            sphereSuccess = true;
        }
        else
        {
            sphereSuccess = false;
        }

        // sphereSuccess is recomputed every frame and drops back to false if a sphere changes
        // colour; finish keeps the save, sound and animation from repeating.
        if (sphereSuccess && !finish)
        {
            finish = true;
            // Load, change one field, Save: the other fields are written back as they were loaded.
            SaveData saveData = SaveManager.instance.Load();
            saveData.shereTrickClear = finish;
            SaveManager.instance.Save(saveData);

            //サウンド
            audio.PlayOneShot(clips[0]);
            //アニメーション
            animation.Play();
            // Started by name, so the string must match the method name SuccessAnime exactly.
            StartCoroutine("SuccessAnime");
        }

    }

    IEnumerator SuccessAnime()
    {
        //UI消して演出開始
        yield return new WaitForSeconds(0.5f);
        player.CannotMove();
        player.HideUI();
        //カメラ切り替え
        virtualCamera.enabled = true;

        //サウンド
        audio.PlayOneShot(clips[1]);

        yield return new WaitForSeconds(5f);
        //ここらへんで戻す
        player.CanMove();
        player.ShowUI();
        // Turning the virtual camera off hands the view back to whichever Cinemachine camera was
        // live before.
        virtualCamera.enabled = false;
    }

}
