-- Run after login by Player/lua/login.lua (AFTER_LOGIN=Player/lua/objects.lua): logs the server
-- objects as NetObjMgr mirrors them, through the change callbacks it offers. The stand-in sends
-- them on GET /admin/sync, /admin/load, /admin/rec, /admin/viewport and /admin/delete.
local mgr = CS.NetObjMgr.Instance
local function log(msg)
    CS.UnityEngine.Debug.Log("[Lua] " .. msg)
end

mgr:RegProChanged("Gold", function(obj, key)
    log("Gold of " .. obj.m_objid .. " is " .. obj:GetLong(key))
end)
mgr:RegAddObj(function(obj)
    log("object " .. obj.m_objid .. " loaded")
end)
mgr:RegDelObj(function(obj)
    log("object " .. obj.m_objid .. " deleted")
end)
mgr:RegRecChanged("Bag", function(obj, rec)
    local rows = {}
    for row = 0, rec:GetRows() - 1 do
        rows[#rows + 1] = tostring(rec:GetVal(row, 0)) .. "/" .. tostring(rec:GetVal(row, 1))
    end
    log("record Bag of " .. obj.m_objid .. ": " .. rec:GetRows() .. " rows " .. table.concat(rows, " "))
end)
mgr:RegAddItem(function(item)
    log("item at " .. item:GetPos() .. " added: " .. item:GetString("Id"))
end)
mgr:RegItemProChanged("Num", function(item, key)
    log("item at " .. item:GetPos() .. " Num " .. item:GetInt(key))
end)
mgr:RegDelItem(function(item)
    log("item at " .. item:GetPos() .. " removed")
end)
