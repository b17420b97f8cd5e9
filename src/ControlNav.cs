/*
 * Shows a navigation text while the Player is inside this trigger. The UI object starts at scale
 * zero, tweens to full size on entry and back to zero on exit, and is deactivated when this
 * component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ControlNav : MonoBehaviour
{
    [SerializeField]
    private GameObject navUIObj;
    private Text navText;

    [SerializeField]
    private string text;

    // Start is called before the first frame update
    void Start()
    {
        navText = navUIObj.GetComponent<Text>();
        navUIObj.transform.localScale = Vector3.zero;
        navText.text = text;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The text is set again on each entry, so the label shows this trigger's text even if
            // it changed after Start.
            navText.text = text;
            navUIObj.transform.DOScale(Vector3.one, 0.5f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            navUIObj.transform.DOScale(Vector3.zero, 0.5f);
        }
    }
    private void OnDestroy()
    {
        navUIObj.SetActive(false);
    }
}
