/*
 * Spawns pooled drop objects when a fish dies and decides how each server-reported drop is shown.
 * Start takes the "DropItem" pool and its one prefab, limits that prefab to 60 instances that
 * recycle oldest-first, and fills two tables: dropItemMap (item id to name and display type) and
 * dropOrders (which item wins the single animated slot). CreateDropItem runs three passes over the
 * same DieFishInfo in a fixed order: bet-scaled coins, then special items, then dice points handed
 * to GlobalCSharpCallLua for the local seat only. For the local seat, certain types open an award
 * panel in place of a world object. Spawned objects go back to the pool through DespawnDropItem.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NorvaBex.GameClient.Fish
{
	/// <summary>
	/// 鱼掉落物品
	/// </summary>
	public class DropItemMgr : MB_Singleton<DropItemMgr>
	{
	    /// <summary>
	    /// Assigned in Start. Every spawning method dereferences it, so none of them can run before
	    /// Start has completed.
	    /// </summary>
	    PathologicalGames.SpawnPool dropItemPool;
        /// <summary>
        /// The one prefab used for every kind of drop. What it shows is chosen by the type and
        /// count passed to SetInfo or initWith, not by choosing a different prefab.
        /// </summary>
        Transform dropItemPrefab;

        /// <summary>
        /// drop item names with item types
        /// </summary>
        public Dictionary<string, DropItemInfo> dropItemMap = new Dictionary<string, DropItemInfo>();
        /// <summary>
        /// Lower value means higher priority. Only ids listed here can become the single animated
        /// drop in CreateDropSpecialFirst; any other id is never picked there.
        /// </summary>
        public Dictionary<string, int> dropOrders = new Dictionary<string, int>();

        /// <summary>
        /// Registering in Awake makes the singleton available before other components run their
        /// Start methods.
        /// </summary>
        void Awake()
	    {
	        SetInstance(this, false);
        }

        // Use this for initialization
        void Start () 
		{
		    dropItemPool = PathologicalGames.PoolManager.Pools["DropItem"];
            dropItemPrefab = dropItemPool.prefabs["DropItem"];
            //效果入池
            dropItemPool.GetPrefabPool(dropItemPrefab).limitAmount = 60;
            // Together with limitAmount 60 and limitInstances, this setting makes the pool reuse
            // the oldest active drop once 60 are on screen, instead of creating more.
            dropItemPool.GetPrefabPool(dropItemPrefab).limitFIFO = true;
            dropItemPool.GetPrefabPool(dropItemPrefab).limitInstances = true;
            // Runs after the pool setup above. The tables are empty until Start runs, so a lookup
            // made earlier finds nothing.
            InitDropItemMap();
		}

        /// <summary>
        /// Keys are the item id strings the server sends in DieFishInfo.Drop, and the int is the
        /// type handed to DropItem. Type 11 and every type above 100 are never spawned by the spawn
        /// passes. Type 24 suppresses coins in CanDropCoin.
        /// </summary>
        private void InitDropItemMap()
        {
            // Indexer assignment overwrites an existing key instead of throwing, so a repeated key
            // would leave only the last entry.
            dropItemMap["item_diamond_1"] = new DropItemInfo("item_diamond_1", 2);
            dropItemMap["item_color_ticket_1"] = new DropItemInfo("item_color_ticket_1", 3);
            dropItemMap["item_skill_frozen"] = new DropItemInfo("item_skill_frozen", 4);
            dropItemMap["item_skill_lock"] = new DropItemInfo("item_skill_lock", 5);
            dropItemMap["item_skill_bind_bomb"] = new DropItemInfo("item_skill_bind_bomb", 6);
            dropItemMap["item_debris_normal_bomb"] = new DropItemInfo("item_debris_normal_bomb", 7);
            dropItemMap["item_debris_missile"] = new DropItemInfo("item_debris_missile", 8);
            dropItemMap["item_debris_nbomb"] = new DropItemInfo("item_debris_nbomb", 9);
            dropItemMap["item_debris_hbomb"] = new DropItemInfo("item_debris_hbomb", 10);
            dropItemMap["item_skill_vattack"] = new DropItemInfo("item_skill_vattack", 11);
            dropItemMap["item_ticket"] = new DropItemInfo("item_ticket", 12);
            dropItemMap["item_stone"] = new DropItemInfo("item_stone", 13);
            dropItemMap["item_mithril"] = new DropItemInfo("item_mithril", 14);
            dropItemMap["item_skill_speed"] = new DropItemInfo("item_skill_speed", 15);
            dropItemMap["item_powerstone"] = new DropItemInfo("item_powerstone", 16);
            dropItemMap["item_pkg_dongfeng"] = new DropItemInfo("item_pkg_dongfeng", 17);
            dropItemMap["item_pkg_nanfeng"] = new DropItemInfo("item_pkg_nanfeng", 18);
            dropItemMap["item_pkg_xifeng"] = new DropItemInfo("item_pkg_xifeng", 19);
            dropItemMap["item_pkg_beifeng"] = new DropItemInfo("item_pkg_beifeng", 20);
            dropItemMap["item_pkg_hongzhong"] = new DropItemInfo("item_pkg_hongzhong", 21);
            dropItemMap["item_pkg_facai"] = new DropItemInfo("item_pkg_facai", 22);
            dropItemMap["item_pkg_baiban"] = new DropItemInfo("item_pkg_baiban", 23);
            dropItemMap["item_pkg_spirit_stone"] = new DropItemInfo("item_pkg_spirit_stone", 24);
            dropItemMap["item_debris_GoldenStorm"] = new DropItemInfo("item_debris_GoldenStorm", 25);
            dropItemMap["item_debris_ankangyu"] = new DropItemInfo("item_debris_ankangyu", 26);
            dropItemMap["item_debris_eyu"] = new DropItemInfo("item_debris_eyu", 27);
            dropItemMap["item_debris_hudieyu"] = new DropItemInfo("item_debris_hudieyu", 28);
            dropItemMap["item_debris_moguiyu"] = new DropItemInfo("item_debris_moguiyu", 29);
            dropItemMap["item_debris_ChuXi"] = new DropItemInfo("item_debris_ChuXi", 30);
            dropItemMap["item_PurpleWafer"] = new DropItemInfo("item_PurpleWafer", 32);
            dropItemMap["item_RedWafer"] = new DropItemInfo("item_RedWafer", 33);
            dropItemMap["item_YellowWafer"] = new DropItemInfo("item_YellowWafer", 34);
            dropItemMap["item_skill_normal_bomb"] = new DropItemInfo("item_skill_normal_bomb", 35);
            dropItemMap["item_skill_missile"] = new DropItemInfo("item_skill_missile", 36);
            dropItemMap["item_skill_nbomb"] = new DropItemInfo("item_skill_nbomb", 37);
            dropItemMap["item_skill_hbomb"] = new DropItemInfo("item_skill_hbomb", 38);
            // Types 101 to 106 are above 100, so DropItem, CreateDropSpecialFirst and
            // CreateDropSpecial stop on them. Their effect comes only from CreateDropDice, which
            // matches the id strings directly.
            dropItemMap["item_skill_dice_1"] = new DropItemInfo("item_skill_dice_1", 101);
            dropItemMap["item_skill_dice_2"] = new DropItemInfo("item_skill_dice_2", 102);
            dropItemMap["item_skill_dice_3"] = new DropItemInfo("item_skill_dice_3", 103);
            dropItemMap["item_skill_dice_4"] = new DropItemInfo("item_skill_dice_4", 104);
            dropItemMap["item_skill_dice_5"] = new DropItemInfo("item_skill_dice_5", 105);
            dropItemMap["item_skill_dice_6"] = new DropItemInfo("item_skill_dice_6", 106);
            // Type 39 is the same item type CreateDropCoin uses for coins on certain desk types.
            dropItemMap["BombCoin"] = new DropItemInfo("item_skill_dice_6", 39);
            dropItemMap["item_skill_rage"] = new DropItemInfo("item_skill_rage", 40);
            dropItemMap["item_skill_summon"] = new DropItemInfo("item_skill_summon", 41);
            dropItemMap["item_skill_double"] = new DropItemInfo("item_skill_double", 42);
            dropItemMap["item_dragon_ball"] = new DropItemInfo("item_dragon_ball", 43);

            // Dictionary.Add throws on a duplicate key, so this block can only run once per
            // instance, which calling it from Start alone ensures.
            dropOrders.Add("item_skill_hbomb", 1);
            dropOrders.Add("item_skill_nbomb", 2);
            dropOrders.Add("item_debris_hbomb", 3);
            dropOrders.Add("item_debris_nbomb", 4);
            dropOrders.Add("item_RedWafer", 5);
            dropOrders.Add("item_YellowWafer", 6);
            dropOrders.Add("item_PurpleWafer", 7);
            dropOrders.Add("item_color_ticket_1", 8);
            dropOrders.Add("item_diamond_1", 9);
        }

        /// <summary>
        /// Spawns one object per drop entry that moves from start to end and carries that entry's
        /// count. The method returns at the first entry that is unregistered or of a filtered type,
        /// so entries after it are not spawned either.
        /// </summary>
        public void DropItem(Vector3 start, Vector3 end, DieFishInfo dieFishInfo, System.Action endCb)
        {
            for (int i = 0; i < dieFishInfo.Drop.Count; i++)
            {
                DropItemInfo dropItemInfo = null;
                dropItemMap.TryGetValue(dieFishInfo.Drop[i].Itemid, out dropItemInfo);
                if (dropItemInfo == null)
                {
                    return;
                }

                // This excludes type 11 and all dice types from 101 to 106.
                if (dropItemInfo.type == 11 || dropItemInfo.type > 100)
                { 
                    return; 
                }
                Transform t = this.dropItemPool.transform;

                // Parented under the pool's own transform, the same way every other spawn in this
                // class is done.
                Transform drop = dropItemPool.Spawn(dropItemPrefab, t);
                DropItem item = drop.GetComponent<DropItem>();
                item.initWith(start, end, dropItemInfo.type, dieFishInfo.Drop[i].Count, 0f);
            }
        }

        /// <summary>
        /// The order is coins first, then special items, then dice. Each pass rescans
        /// dieFishInfo.Drop on its own and can exit early without affecting the other passes.
        /// </summary>
        public void CreateDropItem(int seatId, Vector3 pos, DieFishInfo dieFishInfo, bool showGoldRain, long goldCount)
        {
            this.CreateDropCoin(seatId, pos, dieFishInfo);   
            this.CreateDropSpecialFirst(seatId, pos, dieFishInfo, showGoldRain, goldCount);
            this.CreateDropDice(seatId, pos, dieFishInfo);
        }

        /// <summary>
        /// 绑定砖石解锁后掉落金币
        /// </summary>
        public void UnlockDropCoin(int seatId, Vector3 pos, int rewardCount )
        {
            // Spawns a fixed 10 coins of item type 1, each with count 0 and no delay. The
            // rewardCount argument plays no part in how many coins appear.
            int dropCount = 10;
            // Flattens z to 0. Each coin then gets a random x and y offset from 0 to 2, scattering
            // the coins in a 2 by 2 square above and to the right of pos.
            pos = new Vector3(pos.x , pos.y , 0);
            for (int i = 0; i < dropCount; i++)
            {
                Transform t = this.dropItemPool.transform;
                Transform drop = dropItemPool.Spawn(dropItemPrefab, t);

                DropItem item = drop.GetComponent<DropItem>();

                item.SetInfo(seatId , pos + new Vector3(Random.Range(0.0f, 2.0f), Random.Range(0.0f, 2.0f) , 0 ), 1, 0, 0f);
            }
        }

        private void CreateDropCoin(int seatId, Vector3 pos, DieFishInfo dieFishInfo)
        {
            if (!this.CanDropCoin(dieFishInfo))
            {
                return;
            }
            else
            {
                // Bet / 10 is rounded up. For example, Bet 35 gives 4*2+1 = 9 coins, Bet 5 gives 3,
                // and Bet 95 gives 21, capped to 20.
                int dropCount = (int)Mathf.Ceil(dieFishInfo.Bet / 10f) * 2 + 1;

                // With a bet of 0, Ceil(0) is 0, so at least 1 coin always drops once CanDropCoin
                // allows coins.
                if (dropCount >= 20)
                {
                    dropCount = 20;
                }

                float delayTime = 0.0f;

                // The desk's "Type" value is read fresh on each call. Only its value decides the
                // item type on the next line.
                int type = NetObjMgr.Instance.GetDesk().GetInt("Type");

                // For desk types 12 to 15, 17 and 19 the coins use item type 39; all other desk
                // types use type 1.
                int itemType = ((type >= 12 && type <= 15) || type == 17 || type == 19) ? 39 : 1;

                for (int i = 0; i < dropCount; i++)
                {
                    Transform t = this.dropItemPool.transform;

                    var drop = dropItemPool.Spawn(dropItemPrefab, t);

                    DropItem item = drop.GetComponent<DropItem>();

                    // The delay is increased before it is used, so coin n waits n × 0.05 s. With
                    // the 20-coin cap, the last coin waits 1.0 s.
                    delayTime += 0.05f;

                    item.SetInfo(seatId, pos, itemType, 0, delayTime);
                }
            }
        }

        /// <summary>
        /// Returns false if any drop is missing from dropItemMap or has type 24. Unregistered ids
        /// include "item_skill_dice_s_1" to "_6", which CreateDropDice still handles. An empty Drop
        /// list returns true.
        /// </summary>
        private bool CanDropCoin(DieFishInfo dieFishInfo)
        {
            for (int i = 0; i < dieFishInfo.Drop.Count; i++)
            {
                DropItemInfo dropItemInfo = null;
                dropItemMap.TryGetValue(dieFishInfo.Drop[i].Itemid, out dropItemInfo);
                if (dropItemInfo == null || dropItemInfo.type == 24)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the ranked drop with the smallest dropOrders value. The 10000 start value is above
        /// every listed order, since the highest is 9. Example: drops [item_diamond_1,
        /// item_RedWafer] have orders 9 and 5, so minIndex becomes 1; only the red wafer goes to
        /// PlayDropAnimation and the diamond is not shown by this pass.
        /// </summary>
        private void CreateDropSpecialFirst(int seatId, Vector3 pos, DieFishInfo dieFishInfo, bool showGoldRain, long goldCount)
        {
            DropItemInfo dropItemInfo = null;
            DropInfo dropInfo = null;
            int minOrder = 10000;
            int minIndex = -1;
            for (int i = 0; i < dieFishInfo.Drop.Count; i++)
            {
                // TryGetValue resets dropItemInfo to null on a miss, so a value left over from the
                // previous iteration cannot leak into the check below.
                dropItemMap.TryGetValue(dieFishInfo.Drop[i].Itemid, out dropItemInfo);
                if (dropItemInfo != null)
                {
                    // Any type 11 or dice entry ends the whole pass, so neither the animated drop
                    // nor CreateDropSpecial runs for that fish.
                    if (dropItemInfo.type == 11 || dropItemInfo.type > 100)
                    { return; }
                    dropInfo = dieFishInfo.Drop[i];
                    int order;
                    string name = dropInfo.Itemid;
                    if (dropOrders.ContainsKey(name))
                    {
                        order = dropOrders[name];
                        if (order < minOrder)
                        {
                            minOrder = order;
                            minIndex = i;
                        }
                    }
                }
            }

            // When no drop is ranked in dropOrders, every drop is shown individually instead of
            // just one.
            if (minIndex != -1)//第一个掉落物品播动画
            {
                dropInfo = dieFishInfo.Drop[minIndex];
                // This indexer finds the key, because minIndex is only set for entries that
                // TryGetValue found in the map.
                dropItemInfo = dropItemMap[dropInfo.Itemid];
                this.PlayDropAnimation(seatId, pos, dropItemInfo, dropInfo , showGoldRain, goldCount);
            }
            else
            {
                this.CreateDropSpecial(seatId, pos, dieFishInfo, showGoldRain, goldCount);
            }
        }

        /// <summary>
        /// For the local seat, the listed types open an award panel and return, which skips both
        /// the gold rain and the world object. In every other case the gold rain plays if
        /// requested, and one object is spawned up to 1 unit right and up of pos.
        /// </summary>
        private void PlayDropAnimation(int seatId , Vector3 pos , DropItemInfo dropItemInfo , DropInfo dropInfo , bool showGoldRain, long goldCount)
        {
            //掉落物品播动画
            if (seatId == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
            {
                // This list matches the one in CreateDropSpecial, so a type added to one must also
                // be added to the other for both paths to behave the same.
                if( dropItemInfo.type == 2 ||                               //钻石
                    dropItemInfo.type == 3 ||                               //兑换券
                    dropItemInfo.type == 6 ||                               //绑定炸弹
                    dropItemInfo.type == 7 ||                               //炸弹碎片
                    dropItemInfo.type == 8 ||                               //导弹碎片
                    dropItemInfo.type == 9 ||                               //核弹碎片
                    dropItemInfo.type == 10 ||                              //氢弹碎片
                    dropItemInfo.type == 24 ||                              //灵石礼包
                    dropItemInfo.type == 32 ||                              //紫碎片
                    dropItemInfo.type == 33 ||                              //红碎片
                    dropItemInfo.type == 34 ||                              //黄碎片
                    dropItemInfo.type == 35 ||                              //普通炸弹
                    dropItemInfo.type == 36 ||                              //导弹
                    dropItemInfo.type == 37 ||                              //核弹
                    dropItemInfo.type == 38  )                              //氢弹
                {
                    // The panel receives the item's name from dropItemMap and the count from the
                    // server drop entry.
                    RedPageMgr.Get().SpawnDropAwardPanel(dropInfo.Count, dropItemInfo.name, seatId);
                    return;
                }
            }

            if (showGoldRain == true)
            {
                // Shows the total goldCount with the "ico_gold_1" icon before the item object is
                // spawned.
                RedPageMgr.Get().SpawnRedPage(goldCount, "ico_gold_1", 1, 1);
            }

            //生成物品
            Transform t = this.dropItemPool.transform;

            var drop = dropItemPool.Spawn(dropItemPrefab, t);

            DropItem item = drop.GetComponent<DropItem>();

            item.SetInfo(seatId, pos + new Vector3(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 0), dropItemInfo.type, dropInfo.Count, 0f);
        }

        /// <summary>
        /// Handles every drop in turn when no drop is ranked. An unregistered, type 11 or dice
        /// entry returns at once, so the entries after it are not shown.
        /// </summary>
        private void CreateDropSpecial(int seatId, Vector3 pos, DieFishInfo dieFishInfo, bool showGoldRain, long goldCount)
        {
            DropItemInfo dropItemInfo = null;
            for (int i = 0; i < dieFishInfo.Drop.Count; i++)
            {
                dropItemMap.TryGetValue(dieFishInfo.Drop[i].Itemid, out dropItemInfo);
                if (dropItemInfo == null)
                {
                    return;
                }

                if (dropItemInfo.type == 11 || dropItemInfo.type > 100)
                { 
                    return;
                }
                // The local-seat lookup is repeated on every iteration, rather than once before
                // the loop.
                if (seatId == NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
                {
                    if (dropItemInfo.type == 2 ||                                 //钻石
                        dropItemInfo.type == 3 ||                                 //兑换券
                        dropItemInfo.type == 6 ||                                 //绑定炸弹
                        dropItemInfo.type == 7 ||                                 //炸弹碎片
                        dropItemInfo.type == 8 ||                                 //导弹碎片
                        dropItemInfo.type == 9 ||                                 //核弹碎片
                        dropItemInfo.type == 10 ||                                //氢弹碎片
                        dropItemInfo.type == 24 ||                                //灵石礼包
                        dropItemInfo.type == 32 ||                                //紫碎片
                        dropItemInfo.type == 33 ||                                //红碎片
                        dropItemInfo.type == 34 ||                                //黄碎片
                        dropItemInfo.type == 35 ||                                //普通炸弹
                        dropItemInfo.type == 36 ||                                //导弹
                        dropItemInfo.type == 37 ||                                //核弹
                        dropItemInfo.type == 38)                                    //氢弹
                    {
                        RedPageMgr.Get().SpawnDropAwardPanel(dieFishInfo.Drop[i].Count, dropItemInfo.name, seatId);
                        // continue skips only this entry's gold rain and object. In
                        // PlayDropAnimation the same case returns instead.
                        continue;
                    }
                }

                // This runs once per spawned entry. With showGoldRain set and three spawned
                // entries, SpawnRedPage is called three times with the same goldCount.
                if (showGoldRain == true)
                {
                    RedPageMgr.Get().SpawnRedPage(goldCount, "ico_gold_1", 1, 1);
                }


                //生成物品
                Transform t = this.dropItemPool.transform;

                var drop = dropItemPool.Spawn(dropItemPrefab, t);

                DropItem item = drop.GetComponent<DropItem>();

                item.SetInfo(seatId, pos + new Vector3(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 0), dropItemInfo.type, dieFishInfo.Drop[i].Count, 0f);

            }

        }

        /// <summary>
        /// Runs only for the local seat. Each dice id, in either the plain or the "_s_" form, is
        /// sent as its point value 1 to 6 together with the bet, pokerType and position. Ids that
        /// are not dice are ignored, and several dice in one Drop list produce one call each, in
        /// list order.
        /// </summary>
        private void CreateDropDice( int seatId , Vector3 pos , DieFishInfo dieFishInfo)
        {
            //骰子
            if (seatId != NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0))
            { return; }
            for (int i = 0; i < dieFishInfo.Drop.Count; i++)
            {
                string itemId = dieFishInfo.Drop[i].Itemid;
                int bet = dieFishInfo.Bet;
                var pokerType = "";
                // A null PokerType is passed on as "" so the callee never receives null.
                if (dieFishInfo.Drop[i].PokerType != null)
                {
                    pokerType = dieFishInfo.Drop[i].PokerType;
                }

                if (itemId == "item_skill_dice_1" || itemId == "item_skill_dice_s_1")
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().SetDicePoint(1, bet, pokerType, pos);
                }
                else if (itemId == "item_skill_dice_2" || itemId == "item_skill_dice_s_2")
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().SetDicePoint(2, bet, pokerType, pos);
                }
                else if (itemId == "item_skill_dice_3" || itemId == "item_skill_dice_s_3")
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().SetDicePoint(3, bet, pokerType, pos);
                }
                else if (itemId == "item_skill_dice_4" || itemId == "item_skill_dice_s_4")
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().SetDicePoint(4, bet, pokerType, pos);
                }
                else if (itemId == "item_skill_dice_5" || itemId == "item_skill_dice_s_5")
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().SetDicePoint(5, bet, pokerType, pos);
                }
                else if (itemId == "item_skill_dice_6" || itemId == "item_skill_dice_s_6")
                {
                    MB_Singleton<GlobalCSharpCallLua>.Get().SetDicePoint(6, bet, pokerType, pos);
                }
            }        
        }

        ///<summary>
        /// 回收掉落物品
        /// </summary>
        public void DespawnDropItem(DropItem dropItem)
	    {
	        // The transform must belong to an object spawned from dropItemPool, since it is
	        // returned to that pool.
	        dropItemPool.Despawn(dropItem.transform);
	    }

	}

    /// <summary>
    /// Pairs the display name passed to SpawnDropAwardPanel with the type passed to DropItem's
    /// SetInfo and initWith.
    /// </summary>
    public class DropItemInfo
    {
        public string name;
        public int type;

        public DropItemInfo(string name, int type)
        {
            this.name = name;
            this.type = type;
        }

    }
}
