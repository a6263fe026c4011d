// Stand-in for Post Processing Stack v1: the camera behaviour with its profile, and the profile's
// effect switches. Nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public sealed class PostProcessingModel
    {
        public bool enabled;
    }

    public sealed class PostProcessingProfile : ScriptableObject
    {
        public PostProcessingModel ambientOcclusion = new PostProcessingModel();
        public PostProcessingModel motionBlur = new PostProcessingModel();
        public PostProcessingModel depthOfField = new PostProcessingModel();
    }

    public sealed class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
