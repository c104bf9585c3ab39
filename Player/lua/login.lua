-- lua_patch for the login runs (Launcher --lua-patch): stands in for the login panel. When the
-- start-up reaches the login scene it saves the account named by the environment (ACCOUNT,
-- PASSWORD; none set means quick login) as the panel would and starts the login (BIND=1: as a
-- bind). SDK_CODE=N instead answers the channel SDK's login with that failure code. Once the
-- main role is loaded, the Lua file named by AFTER_LOGIN (if any) runs. The disconnect dialog's
-- "重连" reconnects, as the game's Lua sets it.
local change = TryToChangeScene

function TryToChangeScene(sceneName)
    change(sceneName)
    if sceneName ~= "login" then
        return
    end
    local account = os.getenv("ACCOUNT") or ""
    CS.UnityEngine.PlayerPrefs.SetString("fastAccount", account)
    CS.UnityEngine.PlayerPrefs.SetString("fastPwd", os.getenv("PASSWORD") or "")
    CS.NetObjMgr.Instance:RegAddObj(function(obj)
        if obj == CS.NetObjMgr.Instance:GetMainRole() then
            CS.UnityEngine.Debug.Log("[Lua] logged in, uid " .. obj:GetInt("Uid") .. ", gold " .. obj:GetLong("Gold"))
            if os.getenv("AFTER_LOGIN") then
                dofile(os.getenv("AFTER_LOGIN"))
            end
        end
    end)
    local code = os.getenv("SDK_CODE")
    if code then
        CS.UnityEngine.Debug.Log("[Lua] channel SDK answers code " .. code)
        CS.SDKManager.Instance():LoginResult('{"code":' .. code .. '}')
        return
    end
    local net = CS.NorvaBex.GameClient.Network.NetManager.Get()
    -- "重连" in the disconnect dialog reconnects to the gate.
    net.onDisconnect = function()
        CS.UnityEngine.Debug.Log("[Lua] reconnect")
        net:Reconnect()
    end
    CS.UnityEngine.Debug.Log("[Lua] StartLogin " .. (account == "" and "(quick)" or account))
    net:StartLogin(false, os.getenv("BIND") == "1")
end

function CSharpMessageSend(name)
    CS.UnityEngine.Debug.Log("[Lua] CSharpMessageSend " .. name)
end

function BindChannel(data)
    CS.UnityEngine.Debug.Log("[Lua] BindChannel " .. data)
end
