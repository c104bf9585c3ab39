using NorvaBex.GameClient;

/// <summary>The login panel.</summary>
public class LandPanel : MB_Singleton<LandPanel>
{
    private void Awake()
    {
        SetInstance(this);
    }

    /// <summary>
    /// After a failed channel login the panel is back for the next try: a cancelled login goes
    /// back quietly, otherwise the player is told the login failed or has expired.
    /// </summary>
    public void CheckNextLogin(bool cancelled, bool expired)
    {
        PanelProgressCircle.Get().Hide();
        gameObject.SetActive(true);
        if (!cancelled)
        {
            AlertDialog.ShowConfirm(expired ? "登录已过期，请重新登录。" : "登录失败，请重试。");
        }
    }
}
