-- Run after login by Player/lua/login.lua (AFTER_LOGIN=Player/lua/messages.lua): the messages a
-- logged-in game sends and takes. Custom message 300 is logged as it comes (the stand-in sends
-- one on GET /admin/custom?msgid=300&text=...); 301 goes to the server; request 302 comes back
-- through its callback; then the server time.
local net = CS.NorvaBex.GameClient.Network.NetManager.Get()
local function log(msg)
    CS.UnityEngine.Debug.Log("[Lua] " .. msg)
end

net:RegMsg(300, function(data)
    log("custom message 300: " .. data)
end)
net:SendMsg(301, "hello from Lua")
net:Request(302, "echo", function(data)
    log("response to request 302: " .. data)
end)
net:RequestServerTime(function(ms)
    log("server time " .. ms)
end)
