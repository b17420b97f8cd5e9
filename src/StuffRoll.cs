using UnityEngine;

public class StuffRoll : MonoBehaviour
{
    //時間で動かすのでスピードは厳密だと処理で重すぎて無理かもしれないです
    [SerializeField] float speed;
    [SerializeField] float stopTime;

    [SerializeField] float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Time keeps growing after stopTime, so the scroll never resumes once stopped.
        time += Time.deltaTime;
        //一定時間経過後は止まり、ボタンで抜け出す
        if(time > stopTime)
        {
            // Input is only accepted after stopTime, so the credits cannot be skipped while
            // scrolling.
            if (Input.GetButtonDown("Jump"))
            {
                FadeManager.FadeOut(0);
                return;
            }
        }

        else
        {
            // Movement is scaled by deltaTime, so the distance covered is speed times stopTime,
            // about 40 units at speed 4 and stopTime 10.
            transform.position += new Vector3(0, speed * Time.deltaTime, 0);
        }

    }
}
