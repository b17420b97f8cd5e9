using UnityEngine;

// Component only used for demo scene. Add a random rotation to a game object.
public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min = new Vector3(0, 0, 0);
    public Vector3 max = new Vector3(0, 360, 0);

    void Start()
    {
        // Each axis is drawn separately; with the defaults only Y varies, from 0 to 360 degrees.
        transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
    }
}
