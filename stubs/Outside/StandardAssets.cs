// Stand-in for Unity's Standard Assets: the free-look camera rig (with the members the game's copy
// of it has), its wall-clip guard, and the ImageEffects namespace.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public sealed class FreeLookCam : MonoBehaviour
    {
        public float m_MoveSpeed = 1f;
        public float m_TurnSpeed = 1.5f;
        public float InvertParametr = 1f;

        public void LockCursor()
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        public void UnlockCursor()
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    public sealed class ProtectCameraFromWallClip : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>The namespace is imported by one script; none of its effects is used.</summary>
    internal static class Namespace
    {
    }
}
