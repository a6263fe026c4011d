// Stand-in for Cinemachine: virtual cameras with a priority, their noise component and the PostFX
// extension's profile. Nothing is rendered.
using UnityEngine;

namespace Cinemachine
{
    public sealed class CinemachineVirtualCamera : MonoBehaviour
    {
        public int m_Priority = 10;

        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>The pipeline components sit on the camera's own object here.</summary>
        public T GetCinemachineComponent<T>() where T : MonoBehaviour
        {
            return GetComponent<T>();
        }
    }

    public sealed class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain = 1f;
        public float m_FrequencyGain = 1f;
    }
}

namespace Cinemachine.PostFX
{
    public sealed class CinemachinePostFX : MonoBehaviour
    {
        public UnityEngine.PostProcessing.PostProcessingProfile m_Profile;
    }
}
