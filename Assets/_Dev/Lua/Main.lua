-- Lua boot in its plainest working form: no game logic, each entry point only logs.

local function log(msg)
    CS.UnityEngine.Debug.Log("[Lua] " .. msg)
end

UpdateCount = 0

function MainStart()
    log("MainStart")
end

function LoadAllAssets()
    log("LoadAllAssets")
end

function Update()
    UpdateCount = UpdateCount + 1
    if UpdateCount == 1 or UpdateCount % 100 == 0 then
        log("Update " .. UpdateCount)
    end
end

function OnSceneLoaded(scene, mode)
    log("OnSceneLoaded " .. scene.name)
end

-- Called from C# through GlobalCSharpCallLua.

function ShowQuit()
    log("ShowQuit")
end

function OpenUI(uiName, flag, flag2)
    log("OpenUI " .. uiName .. " " .. tostring(flag))
end

function CloseUI(uiName)
    log("CloseUI " .. uiName)
end

function CallAppendLoginServerListItem(serverName)
    log("CallAppendLoginServerListItem " .. serverName)
end

function TryToChangeScene(sceneName)
    log("TryToChangeScene " .. sceneName)
end

function GoBackLogin()
    log("GoBackLogin")
end
