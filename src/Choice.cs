/*
 * Each time the object is enabled, waits one frame and then gives UI focus to its first child. It
 * clears the current selection before doing so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;



public class Choice : MonoBehaviour
{
    [SerializeField]
    private EventSystem eventSystem;
    void Start()
    {
        
    }
    void Update()
    {
        
    }

    void OnEnable()
    {
        StartCoroutine("ButtonSelect");
    }

    IEnumerator ButtonSelect()
    {
        yield return null;
        //フリーズを直すためにnullでカラにしている
        eventSystem.SetSelectedGameObject(null);
        // The object must have at least one child, or GetChild throws.
        GameObject _button = this.gameObject.transform.GetChild(0).gameObject;
        eventSystem.SetSelectedGameObject(_button);
    }
}
