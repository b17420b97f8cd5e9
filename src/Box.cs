/*
 * Breaks the box apart when an object tagged Player enters its trigger. Each listed Rigidbody
 * stops being kinematic and gets a random impulse, and the whole object is destroyed three seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Box : MonoBehaviour
{
    // Start is called before the first frame update
    [SerializeField]
    private Rigidbody[] rigidbodies;
    [SerializeField]
    private float min;
    [SerializeField]
    private float max;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Break();
            StartCoroutine("Destroy");
        }
    }

    private void Break()
    {
        for (int i = 0; i < rigidbodies.Length; i++)
        {
            rigidbodies[i].isKinematic = false;
            // One random vector is used as both the force and the torque. Each axis is drawn from
            // min to max, so equal bounds give the same push every time.
            Vector3 breakForce = new Vector3(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max));
            rigidbodies[i].AddForce(breakForce, ForceMode.Impulse);
            rigidbodies[i].AddTorque(breakForce, ForceMode.Impulse);
        }
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(3f);
        // Inside the coroutine named Destroy, this call with one argument resolves to
        // Object.Destroy, not back to the coroutine.
        Destroy(this.gameObject);
    }
}
