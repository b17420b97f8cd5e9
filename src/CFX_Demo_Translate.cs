using UnityEngine;

// Component only used for demo scene. Translate a particle System in a random direction.
public class CFX_Demo_Translate : MonoBehaviour
{
	public float speed = 30;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public bool gravity;

	Vector3 dir;
	void Start()
	{
		// Only axes set in rotation get a random angle; the default spins roll around Z.
		dir = new Vector3 (Random.Range (0f, 360f), Random.Range (0f, 360f), Random.Range (0f, 360f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
	}

	void Update()
	{
		// Moves along the local axis, after the random spin.
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
