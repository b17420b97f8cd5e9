using UnityEngine;

// Component only used for demo scene. Translate a particle System in a random direction.
public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	public bool gravity;

	Vector3 dir;
	void Start()
	{
		// All components are non-negative; with the default axis only z survives the Scale, then
		// baseDir is added.
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}

	void Update()
	{
		// Translate defaults to Space.Self, so dir and gravity act along local axes.
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity)
		    transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
