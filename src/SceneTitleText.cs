/*
 * Fades a white UI Text in to full opacity, holds it for waitTime seconds, then fades it out and
 * deactivates the object. FixedUpdate moves alpha according to phase, the Wait coroutine switches
 * phase from 0 to 1, and Update copies alpha into the text colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneTitleText : MonoBehaviour
{
    int phase;
    Text text;
    float alpha = 0;
    [SerializeField] float changeSpeed;
    [SerializeField] float waitTime;

    //alphaアニメーションの核
    void Start(){
        phase = 0;
        text = GetComponent<Text>();
        text.color = new Color(1, 1, 1, alpha);
        gameObject.SetActive(true);
    }

    void Update(){
        text.color = new Color(1, 1, 1, alpha);
    }

    void FixedUpdate(){
        if(phase == 0){
            // Time.deltaTime here is the fixed step, so with changeSpeed 0.5 the fade-in takes
            // about two seconds.
            alpha += changeSpeed * Time.deltaTime;
            if(alpha >= 1){
                alpha = 1;
                StartCoroutine("Wait");
            }
        }
        if(phase == 1){
            alpha -= changeSpeed * Time.deltaTime;
            if(alpha <= 0){
                // Deactivating stops FixedUpdate, which ends the fade-out.
                this.gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator Wait(){
        yield return new WaitForSeconds(waitTime);
        phase = 1;
    }
}
