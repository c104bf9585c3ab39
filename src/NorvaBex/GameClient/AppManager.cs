/*
 * Keeps its GameObject across scene loads and holds the startup step that initialises the bundle
 * manager (unless assets come from the editor) and then hands Context.Game to the Lua client.
 */
using UnityEngine;
using Debuger=NorvaBex.Debugger;
using DG.Tweening;

namespace NorvaBex.GameClient
{
public class AppManager : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

    void Init()
    {
        Debug.Log("AppManager.Init");
        // Bundles are initialised before the Lua client, and only when assets come from bundles.
        if (!Context.Game.Config.IsEditorAssets)
        {
            Context.Game.BundleMgr.Init();
        }
        Context.Game.LuaClient.Init(Context.Game);
    }

    public bool IsRunInHall()
	{
		return false;
	}

	/// <summary>
	/// 获取参数
	/// </summary>
	public object GetParam(Params param)
	{
		return null;
	}

    /// <summary>
    /// 退出进入大厅
    /// </summary>
    public void BackHall()
    {
    }

    public enum Params
    {
        User = 0,
        Password = 1,
        IP = 2,
        Port = 3,
        Weixin_Img = 4,
        Game_Id = 5,

        /// <summary>
        /// 当前游戏版本,N_版本号
        /// </summary>
        Version = 6,
    }
}
}
