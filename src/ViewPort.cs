/*
 * Keeps a container's items keyed by slot position. Every add or remove also goes to
 * NetObjMgr.Instance, so its listeners learn of the change. Lookups go either by slot or by Id at
 * or after a starting slot.
 */
using System.Collections.Generic;

/// <summary>
/// A server container object (bag, box, ...) whose items are NetObjects kept by position.
/// </summary>
public class ViewPort : NetObject
{
    private Dictionary<int, NetObject> m_items = new Dictionary<int, NetObject>();

    public ViewPort(int viewid, long objid, byte[] data) : base(objid, data)
    {
    }

    // 添加物品
    public NetObject AddItem(int pos, byte[] data)
    {
        NetObject item = new NetObject(pos, data);
        // Adding at a slot already in use replaces the old item, and no CallDelItem is made for
        // the replaced one.
        m_items[pos] = item;
        NetObjMgr.Instance.CallAddItem(item);
        return item;
    }

    // 删除物品
    public void RemoveItem(int pos)
    {
        NetObject item;
        // Removing an empty slot does nothing and sends no notice.
        if (m_items.TryGetValue(pos, out item))
        {
            m_items.Remove(pos);
            NetObjMgr.Instance.CallDelItem(item);
        }
    }

    // 根据位置获取物品
    public NetObject GetItem(int pos)
    {
        NetObject item;
        return m_items.TryGetValue(pos, out item) ? item : null;
    }

    // 从位置start起找Id相同的物品
    public NetObject GetItem(int start, string id)
    {
        NetObject found = null;
        foreach (KeyValuePair<int, NetObject> kv in m_items)
        {
            // Dictionary order is not slot order, so the loop keeps the match with the lowest
            // GetPos. With the Id at slots 7 and 3 and start 2, the result is slot 3.
            if (kv.Key >= start && kv.Value.GetString("Id") == id && (found == null || kv.Key < found.GetPos()))
            {
                found = kv.Value;
            }
        }
        return found;
    }
}
