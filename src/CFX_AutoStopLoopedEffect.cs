using UnityEngine;

// Component only used for demo scene. Automatically disable a loop effect and its movement script after a specified duration.

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    float d;
    void OnEnable()
    {
        // Restarts the countdown on every enable, so a reused effect runs its full duration again.
        d = effectDuration;
    }

    // Update is called once per frame
    void Update()
    {
        // Once d drops to zero this block is skipped, so Stop runs once per enable.
        if (d > 0)
        {
            d -= Time.deltaTime;

            if (d <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate translateScript = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translateScript != null)
                {
                    translateScript.enabled = false;
                }
            }
        }
    }
}
