// Part of the Unity engine stand-in: UnityEngine.Video, a player that decodes nothing and keeps its settings.
namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        CameraFarPlane = 0,
        CameraNearPlane = 1,
        RenderTexture = 2,
        MaterialOverride = 3,
        APIOnly = 4
    }

    public class VideoPlayer : Behaviour
    {
        public VideoRenderMode renderMode { get; set; }
        public RenderTexture targetTexture { get; set; }

        /// <summary>The texture the player renders into: its target texture in RenderTexture mode.</summary>
        public Texture texture
        {
            get { return renderMode == VideoRenderMode.RenderTexture ? targetTexture : null; }
        }
    }
}
