// Stand-in for Cinemachine's two camera components, which no registry here serves. Written from what
// the game's scripts in src/ call: plain components holding those fields; nothing is filmed.
using UnityEngine;

namespace Cinemachine
{
    public struct Recentering
    {
        public bool m_enabled;
    }

    public class CinemachineFreeLook : MonoBehaviour
    {
        public Recentering m_YAxisRecentering;
        public Recentering m_RecenterToTargetHeading;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;
    }
}
