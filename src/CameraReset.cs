/*
 * Keeps the FreeLook camera's recentering off, except for 0.3 seconds after the CameraReset button
 * is pressed. This way the camera swings back behind the target only on request.
 */
using UnityEngine;
using Cinemachine;

public class CameraReset : MonoBehaviour
{
    private CinemachineFreeLook freeLook;

    private void Start()
    {
        freeLook = GetComponent<CinemachineFreeLook>();
        freeLook.m_YAxisRecentering.m_enabled = false;
        freeLook.m_RecenterToTargetHeading.m_enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("CameraReset"))
        {
            freeLook.m_YAxisRecentering.m_enabled = true;
            freeLook.m_RecenterToTargetHeading.m_enabled = true;

            // Pressing again within the window schedules another turn-off, and every turn-off just
            // disables both recentering options.
            Invoke("RecenteringOff", 0.3f);
        }
    }
    private void RecenteringOff()
    {
        //リセットが終わるのを待つ
        freeLook.m_YAxisRecentering.m_enabled = false;
        freeLook.m_RecenterToTargetHeading.m_enabled = false;
    }

}
