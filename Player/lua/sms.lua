-- lua_patch for the SMS code run (Launcher --lua-patch): stands in for the phone panel. At the
-- login scene it requests a code for PHONE and the account SMS_ACCOUNT (default: a new name) with
-- CODE_TYPE (default 4, register); the result shows as a dialog.
local change = TryToChangeScene

function TryToChangeScene(sceneName)
    change(sceneName)
    if sceneName == "login" then
        local phone = os.getenv("PHONE") or "13800000000"
        CS.UnityEngine.Debug.Log("[Lua] GetSmsCode " .. phone)
        CS.NorvaBex.GameClient.Network.NetManager.Get():GetSmsCode(phone, os.getenv("SMS_ACCOUNT") or ("sms" .. os.time()),
            CS.SDKManager.Instance():GetDeviceId(), tonumber(os.getenv("CODE_TYPE") or "4"))
    end
end
