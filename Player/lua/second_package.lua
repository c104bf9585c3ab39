-- lua_patch for the second-package run (Launcher --lua-patch): stands in for the game's Lua, which
-- at the login step asks whether the second package is missing, starts it, and accepts the
-- download offer that AssetsUpdater sends to OpenDownloadFrame.
local updater = CS.NorvaBex.GameClient.AssetsUpdater.Instance()
local change = TryToChangeScene

local function log(msg)
    CS.UnityEngine.Debug.Log("[Lua] " .. msg)
end

function OpenDownloadFrame(msg)
    log("OpenDownloadFrame " .. msg)
    updater:DownloadSecond()
end

function TryToChangeScene(sceneName)
    change(sceneName)
    updater:needSencodPackage(function(need)
        log("needSencodPackage " .. tostring(need))
        if need then
            updater:StratSencodPackage(false, function() log("second package done") end,
                function(percent, num, per) end, function(err) log("second package error " .. err) end)
        end
    end)
end
