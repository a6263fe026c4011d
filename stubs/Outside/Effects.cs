// Stand-in for two image-effect assets the scripts switch on and off: GlitchEffect and
// VolumetricLightRenderer. Nothing is rendered.
using UnityEngine;

public sealed class GlitchEffect : MonoBehaviour
{
}

public sealed class VolumetricLightRenderer : MonoBehaviour
{
}
