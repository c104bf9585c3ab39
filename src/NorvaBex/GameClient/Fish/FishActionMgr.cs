/*
 * Spawns capture-bet panels from the "FishAction" pool and keeps each one in m_list, so they can
 * be despawned one at a time or all together. Start must run before CreateCaptureBet, because
 * m_pool is set there.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using UnityEngine.UI;
using JsonFx.Json;
using DG;
using System.Timers;
namespace NorvaBex.GameClient.Fish
{
    public class FishActionMgr : MB_Singleton<FishActionMgr>
    {
        public long GoldDiff;
        private SpawnPool m_pool;
        void Awake()
        {
            SetInstance(this);
        }
        void Start()
        {
            m_pool = PoolManager.Pools["FishAction"];
        }
        public void CreateCaptureBet(int bet, Action action) {
            Transform tf = m_pool.Spawn(m_pool.prefabs["CaptureBetPanel"], m_pool.transform);
            m_list.Add(tf);
            tf.GetComponent<FishCaptureBet>().StartPlay(bet, action);
        }
        public void Despawn(Transform inst)
        {
            m_pool.Despawn(inst);
            m_list.Remove(inst);
            // After a single despawn, the gold display at the local player's seat is corrected.
            // The seat comes from SeatID, which defaults to 0.
            GunMgr.Get().panelGunList[NetObjMgr.Instance.GetMainRole().GetShort("SeatID", 0)].gunUserInfo.UpdateGoldCorrect();
        }
        public void DespawnAll()
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                m_pool.Despawn(m_list[i]);
            }
            m_list.Clear();
        }
        /// <summary>
        /// This list holds every panel spawned and not yet returned, so DespawnAll can return them
        /// all.
        /// </summary>
        List<Transform> m_list = new List<Transform>();
    }
}
