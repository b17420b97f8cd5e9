using UnityEngine;
using System.Collections;

// Automatically destroy or deactivate a particle system once it is no longer alive.
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while (ps != null)
		{
			// Polls every half second, so removal can come up to 0.5 s after the last particle
			// dies.
			yield return new WaitForSeconds(0.5f);
			// Passing true also counts child systems as alive.
			if (!ps.IsAlive(true))
			{
				if (OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
				else
				{
					Destroy(gameObject);
				}
				break;
			}
		}
	}
}
