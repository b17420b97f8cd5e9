/*
 * When Jump is pressed, sets the saved scene number to 1, saves, then calls
 * FadeManager.FadeOut(0).
 */
using UnityEngine;

public class ThanksScene : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            SaveData data = SaveManager.instance.Load();
            data.sceneNum = 1;
            SaveManager.instance.Save(data);
            FadeManager.FadeOut(0);
        }
    }
}
