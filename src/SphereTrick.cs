using UnityEngine;

public class SphereTrick : MonoBehaviour
{
    public MeshRenderer mesh;

    //あえて正解の色を放置する変数を作って個数を決める
    [SerializeField] Color trueColor;

    /// <summary>
    /// State is 1 only while the material colour exactly equals trueColor; SphereTrickMaster sums
    /// these values, so it must stay 0 or 1.
    /// </summary>
    public int state = 0;
    // Start is called before the first frame update
    void Start()
    {
        mesh = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (mesh.material.color == trueColor)
        {
            state = 1;
        }
        else
        {
            state = 0;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (mesh.material.color == Color.white)
        {
            // Each trigger entry toggles between white and red, so any other starting colour turns
            // white on the first hit.
            mesh.material.color = Color.red;
        }
        else
        {
            mesh.material.color = Color.white;
        }
    }
}
