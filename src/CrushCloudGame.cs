using UnityEngine;

//雲を壊すミニゲーム
public class CrushCloudGame : MonoBehaviour
{
    public int crushedCloudNum;
    //壊す雲の数
    [SerializeField] int cloudNum;
    bool clear;

    AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    void Update()
    {
        //全部壊したら一度だけセーブ
        if (!clear && crushedCloudNum >= cloudNum)
        {
            clear = true;
            SaveData saveData = SaveManager.instance.Load();
            saveData.crushCloudClear = true;
            SaveManager.instance.Save(saveData);
        }
    }

    void GetSound()
    {
        audio.Play();
    }
}
