/*
 * Shows a message board that grows to full size over half a second while a Player-tagged collider
 * stays in the trigger, and shrinks back to zero when it leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//プレイヤーと当たると拡大する看板をスクリプト
//inspector側で設定を編集できる
public class Signboard : MonoBehaviour
{
    //看板に書かれる文字
    [SerializeField,TextArea] string message;
    //看板のオブジェクトの参照
    [SerializeField] GameObject board;
    //看板のText部分
    [SerializeField] Text boardText;

    void Start(){
        boardText.text = message;
        // The board starts at zero scale, so it is hidden until the player touches the trigger.
        board.gameObject.transform.localScale = new Vector3(0, 0, 0);
    }

    void Update(){

    }

    //触れた時には拡大させる
    void OnTriggerStay(Collider other){
        if(other.gameObject.tag == "Player"){
            boardText.text = message;
            // This runs on every physics step while the player stays inside, starting the same
            // tween toward scale 1 again.
            board.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
        }
    }

    //離れると消す
    void OnTriggerExit(Collider other){
        if(other.gameObject.tag == "Player"){
            board.gameObject.transform.DOScale(Vector3.zero,0.5f);
        }
    }
}
