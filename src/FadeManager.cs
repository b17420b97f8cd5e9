using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//画面全体を黒でフェードさせ、シーンを移動するクラス
public class FadeManager : MonoBehaviour
{
    //フェードにかかる時間
    const float fadeTime = 0.5f;

    static FadeManager fadeManager;
    Image image;

    //最初に使われた時に黒い全画面のImageを作る
    //シーンとUIの上に描くCanvasに載せ、シーンを読み込んでも残す
    static FadeManager Get()
    {
        if (fadeManager == null)
        {
            GameObject obj = new GameObject("Fade");
            Canvas canvas = obj.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.sortingOrder = 100;
            DontDestroyOnLoad(obj);
            fadeManager = obj.AddComponent<FadeManager>();
            fadeManager.image = obj.AddComponent<Image>();
            fadeManager.image.color = Color.clear;
        }
        return fadeManager;
    }

    public static void FadeIn()
    {
        FadeManager fade = Get();
        fade.StartCoroutine(fade.Fade(1, 0, -1));
    }

    public static void FadeOut(int sceneNum)
    {
        FadeManager fade = Get();
        fade.StartCoroutine(fade.Fade(fade.image.color.a, 1, sceneNum));
    }

    IEnumerator Fade(float from, float to, int sceneNum)
    {
        for (float time = 0; time < fadeTime; time += Time.deltaTime)
        {
            image.color = new Color(0, 0, 0, from + (to - from) * time / fadeTime);
            yield return null;
        }
        image.color = new Color(0, 0, 0, to);

        //暗くなったらシーンを読み込んで明るくする
        if (sceneNum >= 0)
        {
            SceneManager.LoadScene(sceneNum);
            StartCoroutine(Fade(1, 0, -1));
        }
    }
}
