using UnityEngine;
using UnityEngine.UI;

public class SwichText : MonoBehaviour
{
    [SerializeField, Tooltip("Textを切り替えるMainStoryの番号")] int swichNum;
    [SerializeField, TextArea] string beforeText;
    [SerializeField, TextArea] string afterText;

    Text text;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();

        //進行度が切り替えの番号を超えていたら後者の文を表示
        if (SaveManager.instance.Load().mainStory < swichNum)
        {
            text.text = beforeText;
        }
        else
        {
            text.text = afterText;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
