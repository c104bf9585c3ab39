-- lua_patch for a run with several login servers (Launcher --lua-patch): stands in for the
-- player's choice in SelectLoginServerPanel, taking the last server listed half a second later.
local append = CallAppendLoginServerListItem
local chosen

function CallAppendLoginServerListItem(serverName)
    append(serverName)
    if chosen == nil then
        CS.XLuaExtension.Timer.MB_Timer():Init(function()
            CS.UnityEngine.Debug.Log("[Lua] login server chosen: " .. chosen)
            CS.NorvaBex.GameClient.Network.URLManager.Get().ChannelName = chosen
            CS.StartScene.Get():BeginLoginAfterSelectLoginServer()
        end, 0.5, 1)
    end
    chosen = serverName
end
