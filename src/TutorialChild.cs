using UnityEngine;

public class TutorialChild : MonoBehaviour
{
    private Tutorial tutorial;

    /// <summary>
    /// num must match the step index this trigger starts; it is checked against saved mainStory.
    /// </summary>
    [SerializeField] int num;
    // Start is called before the first frame update
    void Start()
    {
        tutorial = GetComponentInParent<Tutorial>();

        //親はシーンにあるTutorialを見つける
        //子はセーブデータの位置とTutorialの時間の位置を見て、一致でアクティブ不一致で消滅
        if(SaveManager.instance.Load().mainStory > num)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    //その時間に対応したチュートリアルを";呼び出して再生版発動を知らせる";
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            tutorial.NextTutorialPlay();
            // Disabling after the hit makes each trigger fire once per scene load.
            gameObject.SetActive(false);
        }
    }
}
