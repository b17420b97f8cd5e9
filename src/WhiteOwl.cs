/*
 * Runs a boss fight as a state machine in nowState, stepped each frame by Update. It idles at -1
 * until the public nowState is set to 0; Update then switches to phase 1, phase 2 once hp is at
 * most 100, and the death sequence at hp 0 or less. Each attack coroutine sets isAttacking for its
 * whole run plus a 5 s rest, and Update picks a new attack only while it is false. Trigger
 * contacts deal damage through a shared cooldown timer, and hits are ignored while the barrier is
 * up. Ice shots are pooled under one runtime parent object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Cinemachine;

public class WhiteOwl : MonoBehaviour
{
    /// <summary>
    /// Each accepted hit removes 10; phase 2 starts at 100 or less, and at 30 or less phase 2 only
    /// uses CircleShot.
    /// </summary>
    [SerializeField] private int hp;
    [SerializeField] private GameObject target;
    [SerializeField] private bool isAttacking;
    /// <summary>
    /// While true, Update turns the owl toward target.
    /// </summary>
    bool isLookAtPlayer;

    [SerializeField] private GameObject iceShot_normal;
    [SerializeField] private GameObject shotPoint;
    [SerializeField] private GameObject iceBird;
    [SerializeField] private GameObject barrir;
    /// <summary>
    /// True while a Barrir coroutine holds the barrier up; GetDamage ignores hits then.
    /// </summary>
    bool isBarrir;

    /// <summary>
    /// Parent whose inactive children are reused by CreateIceShot.
    /// </summary>
    Transform iceShots;
    [SerializeField] private Vector3[] circlePath;

    /// <summary>
    /// Seconds since the last hit attempt that passed the cooldown, including attempts the barrier
    /// absorbed.
    /// </summary>
    float time;
    [SerializeField] float damageCoolTime;

    [SerializeField] private AudioSource normalAudio;
    [SerializeField] private AudioSource voiceAudio;
    [SerializeField] private AudioSource normalBgmAudio;
    [SerializeField] private AudioSource fightBgmAudio;
    /// <summary>
    /// Indices used in code: 0 per shot, 1 and 4 on hit, 2 and 3 as attack voices, 5 on death, 6 in
    /// Clear.
    /// </summary>
    [SerializeField] private AudioClip[] clips; //0攻撃時,1被ダメージ時,2,3,4,5,6死亡時

    /// <summary>
    /// -1 idle, 0 start request, 1 and 2 attack phases, 3 defeated; hits are ignored at -1 and 3.
    /// </summary>
    public int nowState;
    /// <summary>
    /// firstBreak and secondBreak make each phase change run only once.
    /// </summary>
    bool firstBreak;
    bool secondBreak;
    bool clear;

    [SerializeField] private GameObject secondWater;
    [SerializeField] private GameObject bigWallIce;

    [SerializeField] private GameObject hitParticle;

    Animator animator;

    [SerializeField] private CinemachineVirtualCamera clearCamera;
    [SerializeField] private TalkEvent talkEvent;

    void Start()
    {
        iceShots = new GameObject("IceBalls").transform;
        // The barrier starts at zero scale, so it is invisible until Barrir grows it.
        barrir.transform.localScale = new Vector3(0, 0, 0);
        animator = GetComponent<Animator>();
        nowState = -1;
    }

    void Update()
    {
        time += Time.deltaTime;

        if (!isAttacking)
        {
            // StartCoroutine runs the chosen attack up to its first yield at once, so isAttacking
            // is already true next frame and only one attack starts. Random.Range(0, 3) gives 0 to
            // 2, so FallIce has a 2 in 3 chance.
            if(nowState == 1)
            {
                int num = Random.Range(0, 3);
                if (num == 0) StartCoroutine("FallIce");
                if (num == 1) StartCoroutine("FallIce");
                if (num == 2) StartCoroutine("SummonAndBarrir");
            }
            else if (nowState == 2)
            {
                if(hp <= 30)
                {
                    StartCoroutine("CircleShot");
                }
                else
                {
                    int num = Random.Range(0, 3);
                    if (num == 0) StartCoroutine("CircleShot");
                    if (num == 1) StartCoroutine("CircleShot");
                    if (num == 2) StartCoroutine("WorldTour");
                }
            }
        }

        if (isLookAtPlayer)
        {
            Quaternion look = Quaternion.LookRotation(target.transform.position - transform.position);
            // Using deltaTime as the blend factor eases the turn instead of snapping it.
            transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime);
        }

        // Runs once: fades the calm music, starts fight music and raises the ice wall over 5 s.
        if (nowState == 0)
        {
            nowState = 1;
            normalBgmAudio.DOFade(0, 1f);
            fightBgmAudio.Play();
            bigWallIce.transform.DOScaleY(1, 5f);
        }

        if (hp <= 100 && !firstBreak)
        {
            firstBreak = true;
            nowState = 2;
            // The water begins rising after a 2 s delay and takes 3 s.
            secondWater.transform.DOMoveY(1.93f, 3f).SetDelay(2f);
        }

        if(hp <= 0 && !secondBreak)
        {
            secondBreak = true;
            nowState = 3;
            bigWallIce.transform.DOScaleY(0, 5f);
            secondWater.transform.DOMoveY(0, 3f);
            voiceAudio.PlayOneShot(clips[5]);
            animator.SetTrigger("Die");
            // The flying attacks are stopped by name, and DOKill drops their path and move tweens
            // so the landing tweens that follow do not fight them.
            StopCoroutine("CircleShot");
            StopCoroutine("WorldTour");
            transform.DOKill();
            transform.DOLocalMoveY(0, 1f);
            isLookAtPlayer = false;
            transform.DORotate(Vector3.zero, 1f);
            fightBgmAudio.DOFade(0, 2f);
            normalBgmAudio.DOFade(0.35f, 3f).SetDelay(10f);
            StartCoroutine("Clear");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Fire")
        {
            if (nowState == 3 || nowState == -1) return;
            GetDamage();
        }
    }

    IEnumerator Clear()
    {
        var data = SaveManager.instance.Load();
        data.readStories.Add("Stage6-2");
        SaveManager.instance.Save(data);

        // Raising the priority to 100 makes Cinemachine switch to the clear camera; setting it
        // back to 0 returns control after the story starts.
        clearCamera.Priority = 100;
        yield return new WaitForSeconds(1f);
        normalAudio.PlayOneShot(clips[6]);
        yield return new WaitForSeconds(5f);
        talkEvent.StartCoroutine("StoryStart", "Stage6-3");
        clearCamera.Priority = 0;
    }

    IEnumerator WorldTour()
    {
        isAttacking = true;
        voiceAudio.PlayOneShot(clips[3]);
        animator.SetBool("Fly", true);
        // The 10 s path outlasts the shooting, which takes 1 s plus 6 volleys of 4 shots 0.2 s
        // apart with 0.5 s gaps, 8.8 s in all.
        transform.DOLocalPath(circlePath, 10, PathType.CatmullRom).SetLookAt(0.05f, Vector3.forward).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 6; i++)
        {
            for (int y = 0; y < 4; y++)
            {
                normalAudio.PlayOneShot(clips[0]);
                yield return new WaitForSeconds(0.2f);
                shotPoint.transform.LookAt(target.transform);
                CreateIceShot(transform.position, shotPoint.transform.rotation);
            }
            yield return new WaitForSeconds(0.5f);
        }
        animator.SetBool("Fly", false);
        yield return new WaitForSeconds(5f);
        isAttacking = false;
    }

    IEnumerator FallIce()
    {
        isAttacking = true;
        voiceAudio.PlayOneShot(clips[2]);
        animator.SetBool("Attack", true);
        // Random.Range(1, 4) gives 1 to 3, so the loop runs 10, 20 or 30 times and drops 30, 60 or
        // 90 shots over 2, 4 or 6 s.
        int wait = Random.Range(1, 4);

        for (int i = 0; i < wait * 10; i++)
        {
            normalAudio.PlayOneShot(clips[0]);
            // The integer overload picks z from -37 to -4; Euler(90, 0, 0) points each shot
            // straight down from height 23.
            CreateIceShot(new Vector3(Random.Range(2.6f, 37f), 23f, Random.Range(-37, -3)), Quaternion.Euler(90, 0, 0));
            CreateIceShot(new Vector3(Random.Range(2.6f, 37f), 23f, Random.Range(-37, -3)), Quaternion.Euler(90, 0, 0));
            CreateIceShot(new Vector3(Random.Range(2.6f, 37f), 23f, Random.Range(-37, -3)), Quaternion.Euler(90, 0, 0));
            yield return new WaitForSeconds(0.2f);
        }

        animator.SetBool("Attack", false);
        yield return new WaitForSeconds(5f);
        isAttacking = false;
    }

    IEnumerator CircleShot()
    {
        isAttacking = true;
        voiceAudio.PlayOneShot(clips[3]);
        animator.SetBool("Fly", true);
        transform.DOLocalMoveY(1.623f, 1f);
        yield return new WaitForSeconds(1);

        isLookAtPlayer = true;

        // Each of the 6 rounds fires one homing shot, then a ring of 24 shots with yaw 0 to 345 in
        // 15° steps and 20° pitch, 0.1 s apart, so each ring takes 2.4 s.
        for (int a = 0; a < 6; a++)
        {
            CreateHomingShot();
            normalAudio.PlayOneShot(clips[0]);
            for (int i = 0; i < 360; i += 15)
            {
                yield return new WaitForSeconds(0.1f);
                shotPoint.transform.rotation = Quaternion.Euler(20, i, 0);
                CreateIceShot(transform.position, shotPoint.transform.rotation);
            }
        }

        transform.DOLocalMoveY(0, 1f);
        isLookAtPlayer = false;
        transform.DORotate(Vector3.zero, 1f);
        animator.SetBool("Fly", false);
        yield return new WaitForSeconds(5f);
        isAttacking = false;
    }

    IEnumerator SummonAndBarrir()
    {
        isAttacking = true;
        voiceAudio.PlayOneShot(clips[2]);
        animator.SetBool("Attack", true);
        // The barrier lasts 6 s, so it covers the bird summon 1 s later.
        StartCoroutine("Barrir", 6);
        yield return new WaitForSeconds(1f);
        SummonBirds(1);
        yield return new WaitForSeconds(5f);
        animator.SetBool("Attack", false);
        yield return new WaitForSeconds(5f);
        isAttacking = false;
    }

    IEnumerator Barrir(int count)
    {
        isBarrir = true;
        barrir.transform.DOScale(new Vector3(4, 4, 4), 1f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(count);
        isBarrir = false;
        barrir.transform.DOScale(Vector3.zero, 1f);
    }

    void GetDamage()
    {
        // The timer resets even when the barrier absorbs the hit, so the cooldown restarts on
        // every contact that passes it.
        if(time > damageCoolTime)
        {
            time = 0;
            if (isBarrir)
            {
                return;
            }
            // Each real hit raises a 3 s barrier, which blocks further damage during that time.
            StartCoroutine("Barrir", 3);
            hp -= 10;
            normalAudio.PlayOneShot(clips[1]);
            voiceAudio.PlayOneShot(clips[4]);
            Instantiate(hitParticle, transform.position, Quaternion.identity);
            animator.SetTrigger("Hit");
        }
    }

    void SummonBirds (int num)
    {
        for(int i = 0; i < num; i++)
        {
            Instantiate(iceBird, transform.position, Quaternion.identity);
        }
    }

    void CreateHomingShot()
    {
        // Homing shots are created fresh without the pool parent, so CreateIceShot never reuses
        // them.
        GameObject obj = Instantiate(iceShot_normal, transform.position, Quaternion.identity);
        IceBall script = obj.GetComponent<IceBall>();
        script.isHoming = true;
    }

    void CreateIceShot(Vector3 pos, Quaternion rotation)
    {
        // Reuses the first inactive pooled shot; if none is free, a new child is added, so the
        // pool grows to the peak number of shots in use at once.
        foreach (Transform child in iceShots)
        {
            if(!child.gameObject.activeSelf)
            {
                child.SetPositionAndRotation(pos, rotation);
                child.gameObject.SetActive(true);
                return;
            }
        }

        Instantiate(iceShot_normal, pos, rotation, iceShots);
    }
}
