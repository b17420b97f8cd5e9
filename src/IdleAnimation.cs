using UnityEngine;

public class IdleAnimation : MonoBehaviour
{
	[SerializeField]
	private float waitTimeMin = 10f;
	[SerializeField]
	private float waitTimeMax = 18f;

	private float time;
	private int idleAnimNum;

	private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
		animator = GetComponent<Animator>();
	}

    // Update is called once per frame
    void Update()
    {
		time += Time.deltaTime;

		// A new random limit is drawn every frame, so the wait tends shorter than waitTimeMax.
		if (time > Random.Range(waitTimeMin, waitTimeMax))
        {
			time = 0;

			// Integer Range excludes 3, giving idle 1 or 2.
			animator.SetInteger("Idle", Random.Range(1,3));
        }
    }

	private void IdleBack()
    {
		animator.SetInteger("Idle", 0);
	}
}
