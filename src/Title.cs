/*
 * Runs the title screen. It hides and locks the cursor and fades in. The start and quit buttons
 * each wait half a second before, respectively, playing the timeline and animation or quitting.
 * The start flag makes every start press after the first do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class Title : MonoBehaviour
{
    [SerializeField] PlayableDirector director;

    [SerializeField] Animation animation;

    bool start;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;

        FadeManager.FadeIn();
        start = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPushStartButton()
    {
        if (!start)
        {
            // Set before the coroutine starts, so a second press during the half-second wait is
            // ignored.
            start = true;
            StartCoroutine("StartAnim");
        }
    }

    IEnumerator StartAnim()
    {
        yield return new WaitForSeconds(0.5f);
        director.Play();
        animation.Play();
    }

    public void OnPushQuitButton()
    {
        StartCoroutine("Quit");
    }

    IEnumerator Quit()
    {
        yield return new WaitForSeconds(0.5f);
        Application.Quit();
    }
}
