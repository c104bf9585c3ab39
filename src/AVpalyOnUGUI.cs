/*
 * Shows the frames of the VideoPlayer on this object in UGUI, in the way the UI field picks. In
 * Image mode, Start points the player at a new 512x512 RenderTexture. Each Update then copies that
 * texture through RenderTexture.active into a CPU-side Texture2D, which is wrapped once in a
 * sprite. In RawImage mode, Update just hands the player's output texture to the RawImage every
 * frame. Start fetches the components that Update relies on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
/// <summary>
/// 将VideoPlayer播放的画面显示在UGUI的Image或RawImage上
/// </summary>
[RequireComponent(typeof(VideoPlayer))]
public class AVpalyOnUGUI : MonoBehaviour {
    private RenderTexture movie;  // 应当额外指定Render Texture压力，不然程序会使用默认值512*512
    private Image image;
    private RawImage rawimage;
    private VideoPlayer player;
    private Texture2D src_image;  // Image mode: made once with its sprite, refilled every frame
    public UIMode UI;

    void Start () {
        movie = new RenderTexture(512, 512, 24);
        player = GetComponent<VideoPlayer>();

        if (UI == UIMode.Image) {
            image = GetComponent<Image>();
            player.renderMode = VideoRenderMode.RenderTexture;
            player.targetTexture = movie;
        } else if (UI == UIMode.RawImage){
            rawimage = GetComponent<RawImage>();
            player.renderMode = VideoRenderMode.RenderTexture;  // 选取目标贴图
        }
    }

    void Update () {
        //使用图片显示
        if (UI == UIMode.Image)
        {
            if (player.targetTexture == null)  // 视频没有创建Render Texture时，则返回
            {
                return;
            }
            /// 创建一个Sprite，将图片贴图的大小设置为视频长宽
            int src_width = player.targetTexture.width;
            int src_height = player.targetTexture.height;
            if (src_image == null)
            {
                // The texture and sprite are built only while src_image is null, so both keep the
                // size of the first frame read, e.g. 512x512 RGBA32 with no mipmaps.
                src_image = new Texture2D(src_width, src_height, TextureFormat.RGBA32, false);
                image.sprite = Sprite.Create(src_image, new Rect(0, 0, src_image.width, src_image.height), new Vector2(0.5f, 0.5f));
            }
            // ReadPixels reads from whichever RenderTexture is active, so the player's target has
            // to be made active before the read.
            RenderTexture.active = player.targetTexture;
            src_image.ReadPixels(new Rect(0, 0, src_width, src_height), 0, 0); //读取图片，将图片的大小设置为src_width, src_height。ReadPixels类似于截帧的感觉
            // Uploads the read pixels to the GPU, where the sprite shows them.
            src_image.Apply();
        }
        //使用RawImage显示图片
        if (UI == UIMode.RawImage)
        {
            if (player.texture == null) // 未指定目标贴图时，则返回
            {
                return;
            }
            // Assigned again every frame, so the RawImage follows whatever texture the player
            // exposes at that moment.
            rawimage.texture = player.texture;

        }
    }

    public enum UIMode
    {
        /// <summary>
        /// With None, both Start and Update skip every branch and nothing is displayed.
        /// </summary>
        None=0,
        Image,
        RawImage
    }
}
