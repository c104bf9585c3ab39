// UserScripts/NetObjMgr.cs
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;
using UnityEngine;

//NetObject管理器
public class NetObjMgr
{
    // 使用静态字段存储公共对象
    private static NetObjMgr _instance = new NetObjMgr();

    /// <summary>
    /// Property and Record send their callbacks through this shared instance. The static
    /// initializer already creates it, so the null branch runs only if _instance is cleared. Any
    /// other NetObjMgr made with the public constructor receives none of those calls.
    /// </summary>
    public static NetObjMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NetObjMgr();
            }
            return _instance;
        }
    }

    // 公共标志
    public bool Inited = false;

    // 对象字典
    private Dictionary<long, NetObject> netObjDic = new Dictionary<long, NetObject>();

    // 用户ID字典
    private Dictionary<int, NetObject> userNetObjDic = new Dictionary<int, NetObject>();

    // ViewPort字典
    private Dictionary<int, ViewPort> viewPortDic = new Dictionary<int, ViewPort>();

    // UserID字典属性
    public Dictionary<int, NetObject> UserNetObjDic
    {
        // Returns the live dictionary, so edits made through it bypass AddNetObj and RemoveNetObj
        // and can leave it out of step with the objid index.
        get { return userNetObjDic; }
    }

    // 主角对象
    private NetObject m_mainRole = null;

    // 牌桌对象
    private NetObject m_desk = null;

    // 公有物品box
    private ViewPort m_bag = null;

    // 增加对象回调列表
    private List<Action<NetObject>> m_listAddObj = new List<Action<NetObject>>();

    // 删除对象回调列表
    private List<Action<NetObject>> m_listDelObj = new List<Action<NetObject>>();

    // 增加物品回调列表
    private List<Action<NetObject>> m_listAddItem = new List<Action<NetObject>>();

    // 删除物品回调列表
    private List<Action<NetObject>> m_listDelItem = new List<Action<NetObject>>();

    // 属性改变回调字典
    private Dictionary<string, List<Action<NetObject, string>>> m_dicProChanged = new Dictionary<string, List<Action<NetObject, string>>>();

    // 自己属性改变回调字典
    private Dictionary<string, List<Action<NetObject, string>>> m_dicMainProChanged = new Dictionary<string, List<Action<NetObject, string>>>();

    // 牌桌属性改变回调字典
    private Dictionary<string, List<Action<NetObject, string>>> m_dicDeskProChanged = new Dictionary<string, List<Action<NetObject, string>>>();

    // 物品属性改变回调字典
    private Dictionary<string, List<Action<NetObject, string>>> m_dicItemProChanged = new Dictionary<string, List<Action<NetObject, string>>>();

    // 按物品ID的物品属性改变回调字典
    private Dictionary<string, Dictionary<string, List<Action<NetObject, string>>>> m_dicItemProChangedByID = new Dictionary<string, Dictionary<string, List<Action<NetObject, string>>>>();

    // 表格改变回调字典
    private Dictionary<string, List<Action<NetObject, Record>>> m_dicRecChanged = new Dictionary<string, List<Action<NetObject, Record>>>();

    public NetObjMgr()
    {
        // Every construction, including the static one for the singleton, sets Inited and writes a
        // log line.
        Init();
    }

    public void Init()
    {
        // The collections are ready from their field initializers, so Inited is true as soon as
        // any instance exists.
        Inited = true;

        Debug.Log("NetObjMgr Init!");
    }

    // 清空管理器
    public void Reset()
    {
        // Clears only the objects and the main role, desk and bag references. Every callback list
        // and dictionary stays registered, so subscribers survive a reset and still receive
        // dispatches for objects added later.
        m_mainRole = null;
        m_desk = null;
        m_bag = null;

        netObjDic.Clear();
        userNetObjDic.Clear();
        viewPortDic.Clear();
    }

    // 设置主角对象
    public void SetMainRole(long objid)
    {
        // An objid that has not been added leaves the main role null. This only stores the
        // reference: CallProChanged decides whether to run main-role callbacks from the object's
        // own IsMain flag.
        m_mainRole = GetNetObj(objid);
    }

    // 设置牌桌对象
    public void SetDesk(long objid)
    {
        // A missing objid yields null. As with the main role, desk dispatch in CallProChanged
        // follows the object's IsDesk flag, not this field.
        m_desk = GetNetObj(objid);
    }

    // 设置公有物品箱
    public void SetBag(ViewPort bag)
    {
        m_bag = bag;
    }

    // 添加net对象
    public NetObject AddNetObj(long objid, byte[] data)
    {
        // The NetObject constructor parses the whole payload, so a truncated or malformed payload
        // throws here before either dictionary is touched.
        NetObject netobj = new NetObject(objid, data);

        // An existing objid is overwritten rather than rejected. References already held through
        // SetMainRole or SetDesk keep pointing at the earlier instance until they are set again.
        if (netObjDic.ContainsKey(objid))
        {
            netObjDic[objid] = netobj;
        }
        else
        {
            netObjDic.Add(objid, netobj);
        }

        // GetInt unboxes with an int cast, so a Uid stored as any other numeric type throws
        // InvalidCastException. An absent Uid yields 0.
        int uid = netobj.GetInt("Uid");

        // Uid 0 means there is no user mapping, and such objects are reachable only by objid. If a
        // non-zero uid repeats, the newest object is the one GetNetObj(int) returns.
        if (uid != 0)
        {
            if (userNetObjDic.ContainsKey(uid))
            {
                userNetObjDic[uid] = netobj;
            }
            else
            {
                userNetObjDic.Add(uid, netobj);
            }
        }

        return netobj;
    }

    // 根据对象ID获取net对象
    public NetObject GetNetObj(long objid)
    {
        // Also finds viewports, because AddViewPort stores them here too. Overload resolution
        // picks this version only for a long argument; an int argument goes to the uid lookup
        // below.
        if (netObjDic.ContainsKey(objid))
        {
            return netObjDic[objid];
        }
        return null;
    }

    // 根据userid获取net对象
    public NetObject GetNetObj(int uid)
    {
        // Returns null for an unknown uid, including 0, which AddNetObj never stores.
        if (userNetObjDic.ContainsKey(uid))
        {
            return userNetObjDic[uid];
        }
        return null;
    }

    // 删除对象
    public void RemoveNetObj(long objid)
    {
        // An unknown objid is ignored. The uid, main role and desk references are cleared before
        // the object is removed, so none of them keeps the removed instance.
        if (netObjDic.ContainsKey(objid))
        {
            NetObject netobj = netObjDic[objid];

            int uid = netobj.GetInt("Uid");
            if (uid != 0)
            {
                if (userNetObjDic.ContainsKey(uid))
                {
                    userNetObjDic.Remove(uid);
                }
            }

            if (netobj == m_mainRole)
            {
                m_mainRole = null;
            }
            if (netobj == m_desk)
            {
                m_desk = null;
            }

            // viewPortDic and m_bag are left alone here. A viewport removed only through this
            // method stays visible to GetViewPort until RemoveViewPort runs.
            netObjDic.Remove(objid);
        }
    }

    // 添加viewport
    public ViewPort AddViewPort(int viewid, long objid, byte[] data)
    {
        // The ViewPort is also stored in the objid dictionary, so it is a NetObject reachable by
        // GetNetObj and listed by GetAllChild.
        ViewPort vp = new ViewPort(viewid, objid, data);

        // Unlike AddNetObj, Dictionary.Add throws ArgumentException for an objid that already
        // exists. A duplicate viewid throws on the next line, after the objid entry has already
        // been stored.
        netObjDic.Add(objid, vp);

        viewPortDic.Add(viewid, vp);

        //bag
        if (viewid == 0)
        {
            // View id 0 is the shared bag that both GetItem overloads read from; any other id is
            // only indexed.
            m_bag = vp;
        }

        return vp;
    }

    // 获取viewport
    public ViewPort GetViewPort(int viewid)
    {
        if (viewPortDic.ContainsKey(viewid))
        {
            return viewPortDic[viewid];
        }
        return null;
    }

    // 删除viewport
    public void RemoveViewPort(int viewid)
    {
        if (viewPortDic.ContainsKey(viewid))
        {
            // RemoveNetObj drops the objid entry and any main role or desk reference to this
            // viewport before the viewid entry is removed.
            ViewPort vp = viewPortDic[viewid];
            RemoveNetObj(vp.m_objid);
            viewPortDic.Remove(viewid);

            //bag
            if (viewid == 0)
            {
                // The bag reference is cleared only when viewport 0 itself is removed.
                m_bag = null;
            }
        }
    }

    // 获取所有对象
    public void GetAllChild(out List<NetObject> list)
    {
        // Builds a fresh list on each call, so the caller may change the list, but the objects are
        // shared. The order follows dictionary enumeration and includes viewports.
        list = new List<NetObject>();

        foreach (var v in netObjDic)
        {
            list.Add(v.Value);
        }
    }

    // 根据座位号获取玩家
    public NetObject GetPlayerBySeatId(short seatid)
    {
        // Linear scan that returns the first match in enumeration order, or null.
        foreach (KeyValuePair<long, NetObject> item in netObjDic)
        {
            object seatValue = item.Value.GetValue("SeatID");
            // Equals on the stored boxed value matches only a boxed short. A SeatID parsed as
            // DBT_INT 3 never equals seatid 3, while one parsed as DBT_SHORT 3 does.
            if (seatValue != null && seatValue.Equals(seatid))
            {
                return item.Value;
            }
        }
        return null;
    }

    // 获取主角对象
    public NetObject GetMainRole()
    {
        return m_mainRole;
    }

    // 获取牌桌对象
    public NetObject GetDesk()
    {
        return m_desk;
    }

    // 获取主角物品箱
    public ViewPort GetBag()
    {
        return m_bag;
    }

    // 根据位置获取物品
    public NetObject GetItem(int pos)
    {
        // Returns null when no bag is set: before viewport 0 arrives, or after Reset or
        // RemoveViewPort(0).
        if (m_bag != null)
        {
            return m_bag.GetItem(pos);
        }
        return null;
    }

    // 根据唯一Id获取物品
    public NetObject GetItem(string id)
    {
        if (m_bag != null)
        {
            return m_bag.GetItem(0, id);
        }
        return null;
    }

    // 注册属性改变回调
    public void RegProChanged(string pro, Action<NetObject, string> cb)
    {
        // Each property name keeps its own list, and a callback added twice is called twice per
        // change. No immediate call is made, unlike the main role and desk variants.
        if (!m_dicProChanged.ContainsKey(pro))
        {
            m_dicProChanged.Add(pro, new List<Action<NetObject, string>>());
        }

        m_dicProChanged[pro].Add(cb);
    }

    // 注册主角属性改变回调
    public void RegMainProChanged(string pro, Action<NetObject, string> cb)
    {
        if (!m_dicMainProChanged.ContainsKey(pro))
        {
            m_dicMainProChanged.Add(pro, new List<Action<NetObject, string>>());
        }

        m_dicMainProChanged[pro].Add(cb);

        // Registration replays the current state: if a main role is set, the callback runs once at
        // once, whether or not that property exists on it.
        if (m_mainRole != null)
        {
            cb(m_mainRole, pro);
        }
    }

    // 注册牌桌属性改变回调
    public void RegDeskProChanged(string pro, Action<NetObject, string> cb)
    {
        if (!m_dicDeskProChanged.ContainsKey(pro))
        {
            m_dicDeskProChanged.Add(pro, new List<Action<NetObject, string>>());
        }

        m_dicDeskProChanged[pro].Add(cb);

        // Same immediate replay as RegMainProChanged, using the object stored by SetDesk.
        if (m_desk != null)
        {
            cb(m_desk, pro);
        }
    }

    // 注册物品对象属性改变回调
    public void RegItemProChanged(string pro, Action<NetObject, string> cb)
    {
        if (!m_dicItemProChanged.ContainsKey(pro))
        {
            m_dicItemProChanged.Add(pro, new List<Action<NetObject, string>>());
        }

        m_dicItemProChanged[pro].Add(cb);
    }

    // 注册物品对象属性改变回调
    public void RegItemProChanged(string item, string pro, Action<NetObject, string> cb)
    {
        // Two-level lookup, first by item Id and then by property name. CallProChanged reaches
        // these lists only for objects whose objid is -1, matching on their Id property read as a
        // string.
        if (!m_dicItemProChangedByID.ContainsKey(item))
        {
            m_dicItemProChangedByID.Add(item, new Dictionary<string, List<Action<NetObject, string>>>());
        }

        Dictionary<string, List<Action<NetObject, string>>> dic = m_dicItemProChangedByID[item];

        if (!dic.ContainsKey(pro))
        {
            dic.Add(pro, new List<Action<NetObject, string>>());
        }

        dic[pro].Add(cb);
    }

    // 注册recordchanged回调
    public void RegRecChanged(string rec, Action<NetObject, Record> cb)
    {
        if (!m_dicRecChanged.ContainsKey(rec))
        {
            m_dicRecChanged.Add(rec, new List<Action<NetObject, Record>>());
        }

        m_dicRecChanged[rec].Add(cb);

        // The immediate call happens only when the main role already holds a record of this name.
        // Later dispatch through CallRecChanged fires for any owner whose record has this name.
        if (m_mainRole != null && m_mainRole.GetRecord(rec) != null)
        {
            cb(m_mainRole, m_mainRole.GetRecord(rec));
        }
    }

    // 注册添加对象回调
    public void RegAddObj(Action<NetObject> cb)
    {
        // There is no duplicate check, so registering the same delegate twice makes CallAddObj
        // call it twice.
        m_listAddObj.Add(cb);
    }

    // 注册删除对象回调
    public void RegDelObj(Action<NetObject> cb)
    {
        m_listDelObj.Add(cb);
    }

    // 注册添加物品回调
    public void RegAddItem(Action<NetObject> cb)
    {
        m_listAddItem.Add(cb);
    }

    // 注册删除物品回调
    public void RegDelItem(Action<NetObject> cb)
    {
        m_listDelItem.Add(cb);
    }

    // 反注册属性改变的回调
    public void UnReg(string key, Action<NetObject, string> cb)
    {
        // Removes every copy of cb under this key from the general, main-role, desk and shared
        // item lists. The per-item-Id lists are handled only by UnRegItemProByID.
        if (m_dicProChanged.ContainsKey(key))
        {
            List<Action<NetObject, string>> list = m_dicProChanged[key];
            // Delegate equality compares target and method. A method-group delegate for the same
            // instance method matches, but a lambda written again at the unregister site is a
            // different method and never matches.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == cb)
                {
                    list.RemoveAt(i);
                    // Stepping the index back after RemoveAt stops the element that shifted into
                    // slot i from being skipped, so adjacent duplicates are all removed.
                    i--;
                }
            }
        }

        if (m_dicMainProChanged.ContainsKey(key))
        {
            List<Action<NetObject, string>> list = m_dicMainProChanged[key];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == cb)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }

        if (m_dicDeskProChanged.ContainsKey(key))
        {
            List<Action<NetObject, string>> list = m_dicDeskProChanged[key];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == cb)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }

        if (m_dicItemProChanged.ContainsKey(key))
        {
            List<Action<NetObject, string>> list = m_dicItemProChanged[key];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == cb)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    // 反注册属性改变的回调
    public void UnRegItemProByID(string item, string key, Action<NetObject, string> cb)
    {
        if (m_dicItemProChangedByID.ContainsKey(item))
        {
            Dictionary<string, List<Action<NetObject, string>>> dic = m_dicItemProChangedByID[item];
            if (dic.ContainsKey(key))
            {
                List<Action<NetObject, string>> list = dic[key];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == cb)
                    {
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
    }

    // 反注册recordchanged回调
    public void UnRegRec(string key, Action<NetObject, Record> cb)
    {
        if (m_dicRecChanged.ContainsKey(key))
        {
            List<Action<NetObject, Record>> list = m_dicRecChanged[key];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == cb)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    // 反注册回调
    public void UnReg(Action<NetObject> cb)
    {
        // List.Remove deletes only the first occurrence, so a delegate registered twice in one
        // list remains once after this call.
        if (m_listAddObj.Contains(cb))
        {
            m_listAddObj.Remove(cb);
        }
        if (m_listDelObj.Contains(cb))
        {
            m_listDelObj.Remove(cb);
        }
        if (m_listAddItem.Contains(cb))
        {
            m_listAddItem.Remove(cb);
        }
        if (m_listDelItem.Contains(cb))
        {
            m_listDelItem.Remove(cb);
        }
    }

    // A static method has no target and stays; a callback on a destroyed Unity object is dropped.
    private static bool IsAlive(Delegate d)
    {
        // The cast is needed so Unity's overloaded == is used, which reports a destroyed object as
        // null; plain reference comparison would still see a live reference.
        return d != null && !(d.Target is UnityEngine.Object && (UnityEngine.Object)d.Target == null);
    }

    // 调用属性改变回调
    public void CallProChanged(NetObject obj, string key, object v)
    {
        // A null object dispatches nothing.
        if (obj == null) return;

        // An objid of -1, the default left by the position constructor, routes the object to the
        // item lists. Objects created by objid, including viewports, go through the general,
        // main-role and desk lists. An object flagged as both main and desk runs all three.
        if (obj.m_objid != -1)
        {
            if (m_dicProChanged.ContainsKey(key))
            {
                List<Action<NetObject, string>> list = m_dicProChanged[key];

                // Only a callback whose target is a destroyed Unity object is removed (see IsAlive).
                // Callbacks registered during dispatch are reached in the same pass because Count
                // is read on every step.
                for (int i = 0; i < list.Count; i++)
                {
                    // 检查回调是否仍然有效
                    if (IsAlive(list[i]))
                    {
                        list[i](obj, key);
                    }
                    else
                    {
                        // 移除无效的监听器
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }

            // 主角
            if (obj.IsMain() && m_dicMainProChanged.ContainsKey(key))
            {
                // Runs after the general list, so for the main role a general callback sees each
                // change before a main-role callback does.
                List<Action<NetObject, string>> list = m_dicMainProChanged[key];

                for (int i = 0; i < list.Count; i++)
                {
                    // 检查回调是否仍然有效
                    if (IsAlive(list[i]))
                    {
                        list[i](obj, key);
                    }
                    else
                    {
                        // 移除无效的监听器
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }

            // 牌桌
            if (obj.IsDesk() && m_dicDeskProChanged.ContainsKey(key))
            {
                List<Action<NetObject, string>> list = m_dicDeskProChanged[key];

                for (int i = 0; i < list.Count; i++)
                {
                    // 检查回调是否仍然有效
                    if (IsAlive(list[i]))
                    {
                        list[i](obj, key);
                    }
                    else
                    {
                        // 移除无效的监听器
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        else //物品
        {
            if (m_dicItemProChanged.ContainsKey(key))
            {
                List<Action<NetObject, string>> list = m_dicItemProChanged[key];

                for (int i = 0; i < list.Count; i++)
                {
                    // 检查回调是否仍然有效
                    if (IsAlive(list[i]))
                    {
                        list[i](obj, key);
                    }
                    else
                    {
                        // 移除无效的监听器
                        list.RemoveAt(i);
                        i--;
                    }
                }
            }

            // The per-Id lists run after the shared item lists, keyed by the item's Id property
            // converted with GetString.
            string item = obj.GetString("Id");
            if (m_dicItemProChangedByID.ContainsKey(item))
            {
                Dictionary<string, List<Action<NetObject, string>>> dic = m_dicItemProChangedByID[item];

                if (dic.ContainsKey(key))
                {
                    List<Action<NetObject, string>> list = dic[key];

                    for (int i = 0; i < list.Count; i++)
                    {
                        // 检查回调是否仍然有效
                        if (IsAlive(list[i]))
                        {
                            list[i](obj, key);
                        }
                        else
                        {
                            // 移除无效的监听器
                            list.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }
    }

    // 调用recordchanged回调
    public void CallRecChanged(NetObject obj, Record rec)
    {
        // A null object or record dispatches nothing. The record's own name picks the list, so one
        // callback serves that record name on any owner.
        if (obj == null || rec == null)
        {
            return;
        }

        string key = rec.GetName();

        if (m_dicRecChanged.ContainsKey(key))
        {
            List<Action<NetObject, Record>> list = m_dicRecChanged[key];

            for (int i = 0; i < list.Count; i++)
            {
                // 检查回调是否仍然有效
                if (IsAlive(list[i]))
                {
                    list[i](obj, rec);
                }
                else
                {
                    // 移除无效的监听器
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    // 调用添加对象回调
    public void CallAddObj(NetObject obj)
    {
        // Count is reread on every step, so callbacks added during dispatch also run in this pass.
        // obj is passed through without a null check.
        for (int i = 0; i < m_listAddObj.Count; i++)
        {
            // 检查回调是否仍然有效
            if (IsAlive(m_listAddObj[i]))
            {
                m_listAddObj[i](obj);
            }
            else
            {
                // 移除无效的监听器
                m_listAddObj.RemoveAt(i);
                i--;
            }
        }
    }

    // 调用删除对象回调
    public void CallDelObj(NetObject obj)
    {
        // Same dispatch and pruning rules as CallAddObj, over the delete-object list.
        for (int i = 0; i < m_listDelObj.Count; i++)
        {
            // 检查回调是否仍然有效
            if (IsAlive(m_listDelObj[i]))
            {
                m_listDelObj[i](obj);
            }
            else
            {
                // 移除无效的监听器
                m_listDelObj.RemoveAt(i);
                i--;
            }
        }
    }

    // 调用增加物品回调
    public void CallAddItem(NetObject obj)
    {
        // Same dispatch and pruning rules as CallAddObj, over the add-item list.
        for (int i = 0; i < m_listAddItem.Count; i++)
        {
            // 检查回调是否仍然有效
            if (IsAlive(m_listAddItem[i]))
            {
                m_listAddItem[i](obj);
            }
            else
            {
                // 移除无效的监听器
                m_listAddItem.RemoveAt(i);
                i--;
            }
        }
    }

    // 调用删除物品回调
    public void CallDelItem(NetObject obj)
    {
        // Same dispatch and pruning rules as CallAddObj, over the delete-item list.
        for (int i = 0; i < m_listDelItem.Count; i++)
        {
            // 检查回调是否仍然有效
            if (IsAlive(m_listDelItem[i]))
            {
                m_listDelItem[i](obj);
            }
            else
            {
                // 移除无效的监听器
                m_listDelItem.RemoveAt(i);
                i--;
            }
        }
    }
}


// 网络对象
public class NetObject
{
    //属性值
    private Property m_properties;

    // 自己
    private bool m_isMain;

    // 牌桌
    private bool m_isDesk;

    /// <summary>
    /// Exposes the live Property set. Values written through it are flagged and reported by the
    /// next Property.CallChangedCallBack.
    /// </summary>
    public Property Properties
    {
        get { return m_properties; }
    }

    // 表格
    private Dictionary<string, Record> m_records = new Dictionary<string, Record>();

    /// <summary>
    /// Init fills this dictionary; afterwards records change in place through their own methods.
    /// </summary>
    public Dictionary<string, Record> Records
    {
        get { return m_records; }
    }

    // 用户数据
    private string m_uid = "";

    // 位置(物品箱中生效)
    private int m_pos = -1;

    // 对象id
    public long m_objid = -1;

    // 构造函数
    public NetObject(int pos, byte[] data)
    {
        // Position constructor: m_objid stays -1, which sends this object's property changes to
        // the item callbacks in NetObjMgr.CallProChanged.
        m_pos = pos;

        Init(data);
    }

    // 构造函数
    public NetObject(long objid, byte[] data)
    {
        // Objid constructor: m_pos stays -1, so GetPos returns -1 for these objects.
        m_objid = objid;

        Init(data);
    }

    private void Init(byte[] data)
    {
        m_properties = new Property(this);

        // Payload layout: an int16 property count, then for each property an int16 name length,
        // the UTF-8 name, an int16 type code and the value. Next comes an int16 record count; each
        // record has its name, an int16 column count, that many int16 type codes, an int16 row
        // count and the rows. String values carry their own int16 length prefix.
        BinaryReader br = new BinaryReader(new MemoryStream(data));

        // BinaryReader reads little-endian, and HostToNetworkOrder swaps bytes on a little-endian
        // host, turning big-endian wire values into host order. For example, bytes 00 02 read as
        // 512 and swap to 2. Reading past the end throws EndOfStreamException.
        int nCount = IPAddress.HostToNetworkOrder(br.ReadInt16());
        // 属性
        for (int i = 0; i < nCount; i++)
        {
            // A negative length makes ReadBytes throw ArgumentOutOfRangeException. A length longer
            // than the remaining data returns fewer bytes instead of failing.
            short namelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

            byte[] namedata = br.ReadBytes(namelen);

            string proname = Encoding.UTF8.GetString(namedata);

            short t = IPAddress.HostToNetworkOrder(br.ReadInt16());

            object v = null;

            // Only the seven listed type codes are decoded. Any other code leaves v null and
            // consumes no value bytes, and the null is still stored under the name.
            switch (t)
            {
                case (short)DBType.DBT_SHORT:
                    v = IPAddress.HostToNetworkOrder(br.ReadInt16());
                    break;
                case (short)DBType.DBT_INT:
                    v = IPAddress.HostToNetworkOrder(br.ReadInt32());
                    break;
                case (short)DBType.DBT_LONG:
                    v = IPAddress.HostToNetworkOrder(br.ReadInt64());
                    break;
                case (short)DBType.DBT_BOOL:
                    // Only the ASCII character '1' (byte 0x31) means true; byte value 1, like
                    // every other byte, reads as false.
                    v = br.ReadByte() == '1' ? true : false;
                    break;
                case (short)DBType.DBT_FLOAT:
                    // Float and double use BinaryReader's little-endian layout with no byte swap,
                    // unlike the integer types.
                    v = br.ReadSingle();
                    break;
                case (short)DBType.DBT_DOUBLE:
                    v = br.ReadDouble();
                    break;
                case (short)DBType.DBT_STRING:
                    short valuelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

                    byte[] valuedata = br.ReadBytes(valuelen);

                    v = Encoding.UTF8.GetString(valuedata);
                    break;
            }

            // Set flags every loaded property as changed, and Init never dispatches. These flags
            // stay pending until the first Property.CallChangedCallBack, which then reports them
            // along with that sync's own changes.
            m_properties.Set(proname, v);
        }

        nCount = IPAddress.HostToNetworkOrder(br.ReadInt16());
        // 表格
        for (int i = 0; i < nCount; i++)
        {
            short namelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

            byte[] namedata = br.ReadBytes(namelen);

            string recname = Encoding.UTF8.GetString(namedata);

            //列数
            int cols = IPAddress.HostToNetworkOrder(br.ReadInt16());

            // Column types are read once and reused for every row here and for later row updates
            // through the Record.
            short[] dbTypes = new short[cols];
            for (int j = 0; j < cols; j++)
            {
                dbTypes[j] = IPAddress.HostToNetworkOrder(br.ReadInt16());
            }

            //结构
            Record rec = new Record(this, recname, dbTypes);

            //行数
            int rows = IPAddress.HostToNetworkOrder(br.ReadInt16());

            //数据
            for (int j = 0; j < rows; j++)
            {
                object[] row = new object[cols];
                //列数据
                for (int k = 0; k < cols; k++)
                {
                    // Cells use the same per-type encoding as property values, but each cell's
                    // type comes from the column header rather than from the cell.
                    short t = dbTypes[k];
                    switch (t)
                    {
                        case (short)DBType.DBT_SHORT:
                            row[k] = IPAddress.HostToNetworkOrder(br.ReadInt16());
                            break;
                        case (short)DBType.DBT_INT:
                            row[k] = IPAddress.HostToNetworkOrder(br.ReadInt32());
                            break;
                        case (short)DBType.DBT_LONG:
                            row[k] = IPAddress.HostToNetworkOrder(br.ReadInt64());
                            break;
                        case (short)DBType.DBT_BOOL:
                            row[k] = br.ReadByte() == '1' ? true : false;
                            break;
                        case (short)DBType.DBT_FLOAT:
                            row[k] = br.ReadSingle();
                            break;
                        case (short)DBType.DBT_DOUBLE:
                            row[k] = br.ReadDouble();
                            break;
                        case (short)DBType.DBT_STRING:
                            short valuelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

                            byte[] valuedata = br.ReadBytes(valuelen);
                            row[k] = Encoding.UTF8.GetString(valuedata);
                            break;
                    }
                }
                // AddRow marks the record changed, so every loaded record with rows has a pending
                // change for its first Record.CallChangedCallBack.
                rec.AddRow(row);
            }

            // Dictionary.Add throws ArgumentException if a record name repeats within one payload.
            m_records.Add(recname, rec);
        }
    }

    // 设置主角标志
    public void SetMain(bool main)
    {
        // This flag, not NetObjMgr.SetMainRole, decides whether CallProChanged runs main-role
        // callbacks for this object.
        m_isMain = main;
    }

    // 是否是主角
    public bool IsMain()
    {
        return m_isMain;
    }

    // 设置牌桌标志
    public void SetDesk(bool desk)
    {
        // This flag decides whether CallProChanged runs desk callbacks for this object.
        m_isDesk = desk;
    }

    // 是否是牌桌
    public bool IsDesk()
    {
        return m_isDesk;
    }

    // 同步
    public void Sync(int count, byte[] data)
    {
        // Unlike Init, the property count comes from the caller, and the data holds only property
        // entries, with no record section. Names not seen before are added as new properties.
        BinaryReader br = new BinaryReader(new MemoryStream(data));

        // 属性
        for (int i = 0; i < count; i++)
        {
            short namelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

            byte[] namedata = br.ReadBytes(namelen);

            string proname = Encoding.UTF8.GetString(namedata);

            short t = IPAddress.HostToNetworkOrder(br.ReadInt16());

            object v = null;

            switch (t)
            {
                case (short)DBType.DBT_SHORT:
                    v = IPAddress.HostToNetworkOrder(br.ReadInt16());
                    break;
                case (short)DBType.DBT_INT:
                    v = IPAddress.HostToNetworkOrder(br.ReadInt32());
                    break;
                case (short)DBType.DBT_LONG:
                    v = IPAddress.HostToNetworkOrder(br.ReadInt64());
                    break;
                case (short)DBType.DBT_BOOL:
                    v = br.ReadByte() == '1' ? true : false;
                    break;
                case (short)DBType.DBT_FLOAT:
                    v = br.ReadSingle();
                    break;
                case (short)DBType.DBT_DOUBLE:
                    v = br.ReadDouble();
                    break;
                case (short)DBType.DBT_STRING:
                    short valuelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

                    byte[] valuedata = br.ReadBytes(valuelen);

                    v = Encoding.UTF8.GetString(valuedata);
                    break;
            }

            m_properties.Set(proname, v);
        }

        // Dispatch follows all the Set calls, so every callback sees the complete update. Only
        // names whose value changed, plus any still pending from earlier, are reported.
        m_properties.CallChangedCallBack();
    }

    // 获取对象属性值
    public object GetValue(string pro)
    {
        // A missing property and one stored as null both return null.
        object v = m_properties.Get(pro);
        if (v == null)
        {
            return null;
        }
        return v;
    }

    // 获取对象属性值
    public bool GetBool(string pro)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return false;
        }

        // The typed getters unbox with an exact-type cast. The value must have been decoded with
        // the matching DBType or an InvalidCastException is thrown; only a missing value falls
        // back to the default.
        return (bool)o;
    }

    // 获取对象属性值
    public int GetInt(string pro)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return 0;
        }

        // For example, a property sent as DBT_SHORT 5 throws here, because a boxed short cannot
        // unbox to int.
        return (int)o;
    }

    // 获取对象属性值
    public short GetShort(string pro, short def = 0)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return def;
        }

        return (short)o;
    }

    // 获取对象属性值
    public long GetLong(string pro)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return 0;
        }

        return (long)o;
    }

    // 获取对象属性值
    public float GetFloat(string pro)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return 0;
        }

        return (float)o;
    }

    // 获取对象属性值
    public double GetDouble(string pro)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return 0;
        }

        return (double)o;
    }

    // 获取对象属性值
    public string GetString(string pro)
    {
        object o = GetValue(pro);

        if (o == null)
        {
            return "";
        }

        // ToString accepts any stored type, unlike the casting getters; an int 7 yields "7".
        return o.ToString();
    }

    // 获取表格
    public Record GetRecord(string name)
    {
        // Returns null for an unknown name; names must match exactly as they were sent.
        if (m_records.ContainsKey(name))
        {
            return m_records[name];
        }
        return null;
    }

    // 获取对象位置
    public int GetPos()
    {
        return m_pos;
    }
}


// 属性集合管理器
public class Property
{
    /// <summary>
    /// The object passed to NetObjMgr.CallProChanged as the source of each dispatched change.
    /// </summary>
    private NetObject owner;

    /// <summary>
    /// Current value per property name; null values are allowed and stored.
    /// </summary>
    private Dictionary<string, object> map;

    /// <summary>
    /// Pending-change flag per name. Set raises it and CallChangedCallBack clears it after
    /// dispatch.
    /// </summary>
    private Dictionary<string, bool> changeMap = new Dictionary<string, bool>();

    public Property(NetObject ownerObj)
    {
        owner = ownerObj;
        map = new Dictionary<string, object>();
    }

    // 设置属性
    public void Set(string name, object v)
    {
        // Equality on boxed values depends on type, so a short 3 replacing an int 3 counts as a
        // change. Setting an unchanged value keeps a change that was not yet dispatched pending.
        object oldValue;
        bool isChange = false;

        // 检查属性是否已存在
        if (map.TryGetValue(name, out oldValue) && oldValue != null)
        {
            //判断值变化
            if (!oldValue.Equals(v))
            {
                map[name] = v;
                isChange = true;
            }
        }
        else
        {
            // A missing name or a stored null always counts as a change, even when v is also null.
            map[name] = v;
            isChange = true;
        }
        // 设置属性是否发生变化
        if (isChange)
        {
            changeMap[name] = true;
        }
    }

    // 获取属性
    public object Get(string name)
    {
        object v;
        if (map.TryGetValue(name, out v))
        {
            return v;
        }
        return null;
    }

    // 触发属性变化回调
    public void CallChangedCallBack()
    {
        // Walks every property and dispatches only the flagged ones. The order follows dictionary
        // enumeration, not the order in which values arrived.
        foreach (var kv in map)
        {
            if (changeMap.ContainsKey(kv.Key) && changeMap[kv.Key])
            {
                // The flag is cleared only after the callbacks return, so if a callback throws,
                // the name stays pending for the next call.
                NetObjMgr.Instance.CallProChanged(owner, kv.Key, kv.Value);

                // 属性变化回调调用完毕后，将状态置为初始状态
                changeMap[kv.Key] = false;
            }
        }
    }

    /// <summary>
    /// Returns the live map; writes made through it skip change tracking and fire no callbacks.
    /// </summary>
    public Dictionary<string, object> GetData()
    {
        return map;
    }
}


// 表格
public class Record
{
    // 所属对象
    private NetObject m_owner;

    // 表格名
    private string m_name;

    // 列数
    private int m_cols;

    // 类型
    private short[] m_types;

    // 数据改变
    private bool m_changed;

    // 数据
    private List<object[]> m_values = new List<object[]>();

    // 构造函数
    public Record(NetObject owner, string name, short[] type)
    {
        m_owner = owner;
        m_name = name;
        m_types = type;
        // The column count is fixed by the type array at creation, and byte rows decoded later
        // always have this many cells.
        m_cols = type.Length;
    }

    // 获取表格名
    public string GetName()
    {
        return m_name;
    }

    // 获取表格数据
    public List<object[]> GetValues()
    {
        return m_values;
    }

    // 添加一行
    public void AddRow(object[] row)
    {
        // The array is stored as given, with no check of its length against the column count.
        m_values.Add(row);
        m_changed = true;
    }

    // 添加一行
    public void AddRow(int pos, object[] row)
    {
        // List.Insert accepts positions from 0 to the current row count; anything else throws
        // ArgumentOutOfRangeException.
        m_values.Insert(pos, row);
        m_changed = true;
    }

    // 添加一行
    public void AddRow(int pos, byte[] rowData)
    {
        // Row bytes hold one value per column in column order, with no count or column ids, using
        // the same per-type encoding as NetObject.Init.
        BinaryReader br = new BinaryReader(new MemoryStream(rowData));

        object[] row = new object[m_cols];

        for (int colnum = 0; colnum < m_cols; colnum++)
        {
            short type = m_types[colnum];

            switch (type)
            {
                case (short)DBType.DBT_SHORT:
                    row[colnum] = IPAddress.HostToNetworkOrder(br.ReadInt16());
                    break;
                case (short)DBType.DBT_INT:
                    row[colnum] = IPAddress.HostToNetworkOrder(br.ReadInt32());
                    break;
                case (short)DBType.DBT_LONG:
                    row[colnum] = IPAddress.HostToNetworkOrder(br.ReadInt64());
                    break;
                case (short)DBType.DBT_BOOL:
                    row[colnum] = br.ReadByte() == '1' ? true : false;
                    break;
                case (short)DBType.DBT_FLOAT:
                    row[colnum] = br.ReadSingle();
                    break;
                case (short)DBType.DBT_DOUBLE:
                    row[colnum] = br.ReadDouble();
                    break;
                case (short)DBType.DBT_STRING:
                    short valuelen = IPAddress.HostToNetworkOrder(br.ReadInt16());

                    byte[] valuedata = br.ReadBytes(valuelen);

                    row[colnum] = Encoding.UTF8.GetString(valuedata);
                    break;
            }
        }

        AddRow(pos, row);
    }

    // 更新一行
    public void SetRowMore(int row, byte[] rowData)
    {
        // An out-of-range row is ignored before any bytes are read.
        if (row < 0 || row >= m_values.Count)
        {
            return;
        }

        BinaryReader br = new BinaryReader(new MemoryStream(rowData));

        // Partial-update layout: an int32 count of changed cells, then for each an int32 column id
        // followed by the value in that column's type. For example, a count of 2 with ids 0 and 3
        // touches only those two cells. These fields are int32, unlike the int16 counts in
        // NetObject.Init.
        int cols = IPAddress.HostToNetworkOrder(br.ReadInt32());

        for (int colnum = 0; colnum < cols; colnum++)
        {
            int colid = IPAddress.HostToNetworkOrder(br.ReadInt32());

            // The column id indexes m_types directly, so an id outside the columns throws
            // IndexOutOfRangeException here, before SetVal's own bounds check.
            object v = readFromBuffer(m_types[colid], br);

            // A null result, from a type code outside the seven handled ones, leaves the cell as
            // it was.
            if (v != null)
            {
                SetVal(row, colid, v);
            }
        }
    }

    // 删除一行
    public void DelRow(int row)
    {
        // Unlike SetVal, an invalid row is not ignored: List.RemoveAt throws
        // ArgumentOutOfRangeException.
        m_values.RemoveAt(row);
        m_changed = true;
    }

    // 清空记录集
    public void ClearRecord()
    {
        // Marks the record changed even when it was already empty.
        m_values.Clear();
        m_changed = true;
    }

    // 设置值
    public void SetVal(int row, int col, object val)
    {
        if (row < 0 || row >= m_values.Count)
        {
            return;
        }

        if (col < 0 || col >= m_types.Length)
        {
            return;
        }

        // The static object.Equals handles nulls and compares boxed values by type and value. An
        // old int 5 against a new int 5 returns early, but against a short 5 it counts as a
        // change.
        object oldVal = m_values[row][col];

        //判断值变化
        if (Equals(oldVal, val))
        {
            return;
        }

        // Writes into the stored row array, so a caller holding that array from GetValues sees the
        // new value.
        m_values[row][col] = val;

        m_changed = true;
    }

    /// <summary>
    /// Shared single-cell decoder; for an unknown type code it reads nothing and returns null.
    /// </summary>
    private object readFromBuffer(int type, BinaryReader reader)
    {
        object o = null;

        switch (type)
        {
            case (short)DBType.DBT_SHORT:
                o = IPAddress.HostToNetworkOrder(reader.ReadInt16());
                break;
            case (short)DBType.DBT_INT:
                o = IPAddress.HostToNetworkOrder(reader.ReadInt32());
                break;
            case (short)DBType.DBT_LONG:
                o = IPAddress.HostToNetworkOrder(reader.ReadInt64());
                break;
            case (short)DBType.DBT_BOOL:
                o = reader.ReadByte() == '1' ? true : false;
                break;
            case (short)DBType.DBT_FLOAT:
                o = reader.ReadSingle();
                break;
            case (short)DBType.DBT_DOUBLE:
                o = reader.ReadDouble();
                break;
            case (short)DBType.DBT_STRING:
                short valuelen = IPAddress.HostToNetworkOrder(reader.ReadInt16());

                byte[] valuedata = reader.ReadBytes(valuelen);

                o = Encoding.UTF8.GetString(valuedata);
                break;
        }

        return o;
    }

    // 设置值
    public void SetVal(int row, int col, byte[] valdata)
    {
        BinaryReader br = new BinaryReader(new MemoryStream(valdata));

        // As in SetRowMore, col indexes m_types before any bounds check, so an invalid column
        // throws instead of being ignored. An invalid row is ignored by the overload called below.
        object v = readFromBuffer(m_types[col], br);

        if (v != null)
        {
            // 调用设置接口
            SetVal(row, col, v);
        }
    }

    // 触发数据表格改变回调
    public void CallChangedCallBack()
    {
        if (m_changed)
        {
            // The flag is cleared before dispatch, so changes a callback makes to this record
            // raise it again and need another call to be reported.
            m_changed = false;

            // The manager selects callbacks by this record's name and passes this record's owner
            // to them.
            NetObjMgr.Instance.CallRecChanged(m_owner, this);
        }
    }

    // 获取行数
    public int GetRows()
    {
        return m_values.Count;
    }

    // 获取列数
    public int GetCols()
    {
        return m_types.Length;
    }

    // 获取一个值
    public object GetVal(int row, int col)
    {
        // An out-of-range index returns null, the same as a cell that holds null, so a null result
        // alone does not tell the two apart.
        if (row < 0 || row >= m_values.Count)
        {
            return null;
        }

        if (col < 0 || col >= m_types.Length)
        {
            return null;
        }

        return m_values[row][col];
    }
}
