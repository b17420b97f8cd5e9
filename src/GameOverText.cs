using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverText : MonoBehaviour
{
    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs as a coroutine: wait, play the message, then refill HP before saving so the reloaded
    /// stage starts at full health.
    /// </summary>
    public IEnumerator GameOverAnim()
    {
        yield return new WaitForSeconds(1);

        animator.Play("GameOver");

        yield return new WaitForSeconds(5);

        var data = SaveManager.instance.Load();
        data.nowHp = data.maxHp;
        SaveManager.instance.Save(data);
        FadeManager.FadeOut(data.sceneNum);

        Debug.Log("死んだ");
    }
}
