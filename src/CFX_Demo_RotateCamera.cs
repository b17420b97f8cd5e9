using UnityEngine;

// Component used to rotate the camera around the scene
public class CFX_Demo_RotateCamera : MonoBehaviour
{
	/// <summary>
	/// Static, so toggling it pauses or resumes every instance together.
	/// </summary>
	public static bool rotating = true;
	public float speed = 30;
	public Transform rotationCenter;

	void Update ()
	{
		if (rotating)
			transform.RotateAround (rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
