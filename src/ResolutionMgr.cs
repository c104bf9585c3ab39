using UnityEngine;
using NorvaBex.GameClient;
using NorvaBex;
using UnityEngine.UI;

public class ResolutionMgr : MonoBehaviour {
    /// <summary>
    /// Set in Awake and returned by Get, so it is null until this component's Awake has run.
    /// </summary>
    public static ResolutionMgr instance;
	private float lastScreenWidth;
	private float lastScreenHeight;

    private float cameraSize = 3.6f;
	[HideInInspector]
    public float canvasWidth = 1280;
    [HideInInspector]
    public float canvasHeight = 720;
    [HideInInspector]
    public float limitX = 8.4f;
    [HideInInspector]
    public float limitY = 3.6f;
    [HideInInspector]
    public float adaptionScaleY = 1f;   // 拉伸比例
    [HideInInspector]
    public float curLimitX;     // 当前上下左右限制

    [SerializeField] RenderTexture m_RenderTexture;
    private RenderTexture m_ScreenTexture;  // the copy made for the current screen size

    public static ResolutionMgr Get()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Auto-rotation is limited to the two landscape orientations, so a rotation changes the
        // screen size and Update picks it up.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        
        // Seeding these before SetResolution keeps the first Update from building the texture a
        // second time.
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;

        SetResolution();
    }
    
    void Update()
    {
        // Polled every frame, so the texture is rebuilt only on the frame the screen size changes.
        if (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height)
        {
            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;
            SetResolution();
        }
    }

    void SetResolution()
    {
        float adapScaleY = 1f;

        adaptionScaleY = adapScaleY;
          
        // 按屏幕尺寸创建渲染纹理
        RenderTexture renderTexture = new RenderTexture(m_RenderTexture);
        // Each size change makes a new texture sized to the screen; both cameras are then pointed
        // at it, and the one made for the previous size is destroyed, freeing its GPU memory.
        renderTexture.width = Screen.width;
        renderTexture.height = Screen.height;
        renderTexture.Create();
        // Null on the first call, when there is no earlier texture to destroy.
        if (m_ScreenTexture != null)
        {
            Destroy(m_ScreenTexture);
        }
        m_ScreenTexture = renderTexture;

        // 让UI摄像机渲染到纹理上
        CanvasGSRoot.Get().UICamera.targetTexture = renderTexture;
        CanvasGSRoot.Get().UICamera.orthographicSize = cameraSize * adapScaleY;
        
        CanvasTopRoot.Get().UICamera.orthographicSize = cameraSize * adapScaleY;
        CanvasTopRoot.Get().m_RawImage.texture = renderTexture;
 
        // With a 1280x720 screen this ratio is 1, giving curLimitX 6.4; with 2560x1080 it is 0.75,
        // giving about 8.53, so wider screens get a larger limit.
        float adapWidthHeight = Screen.height * canvasWidth / (Screen.width * canvasHeight);
        curLimitX = 6.4f / adapWidthHeight;
    }
}
