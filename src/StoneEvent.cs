/*
 * When an object tagged Fire enters this trigger and the saved mainStory is exactly 9, swaps this
 * renderer's material and runs Event. Event plays the first clip, waits one second, then starts
 * the PlayableDirector. AudioSource and PlayableDirector must be on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class StoneEvent : MonoBehaviour
{
    [SerializeField] Material material;
    AudioSource audio;
    [SerializeField] AudioClip[] clips;
    PlayableDirector director;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        director = GetComponent<PlayableDirector>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        //炎に当たると発生
        if(other.gameObject.tag == "Fire")
        {
            // Nothing in this class changes mainStory, so each Fire entry at value 9 restarts the
            // event.
            if(SaveManager.instance.Load().mainStory == 9)
            {//mainStory=9(Stage1-3をクリアした後)なら発生
                GetComponent<Renderer>().material = material;
                StartCoroutine("Event");
            }
        }

    }

    IEnumerator Event()
    {
        audio.PlayOneShot(clips[0]);
        yield return new WaitForSeconds(1f);
        //イベント進行
        director.Play();
        yield break;
    }
}
