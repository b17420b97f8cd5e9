using UnityEngine;


public class UIAudio : MonoBehaviour
{
    AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClick()
    {
        // PlayOneShot lets rapid clicks overlap instead of restarting the clip.
        audio.PlayOneShot(audio.clip);
    }

}
