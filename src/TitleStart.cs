using UnityEngine;

//Title 씬에서 씬 이동, 바람소리 재생
public class TitleStart : MonoBehaviour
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

    public void NextScene()
    {
        // Fades out to the scene number read back from saved data.
        FadeManager.FadeOut(SaveManager.instance.Load().sceneNum);
    }

    void Wind()
    {
        audio.Play();
    }
}
