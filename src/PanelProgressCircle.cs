using NorvaBex.GameClient;

/// <summary>The busy circle shown while a login request is on its way; hidden until Show.</summary>
public class PanelProgressCircle : MB_Singleton<PanelProgressCircle>
{
    private void Awake()
    {
        SetInstance(this);
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
