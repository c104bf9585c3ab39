/*
 * Runs a pooled fish owned by a player in a farm mode: SetInfo resets the fish's state, copies its
 * config, and attaches a status panel from FishScoreMgr that shows the owner, the price or a
 * reward button. UpdateFarmFishInfo refreshes that panel and the visible size model whenever
 * m_farmFishInfo changes. Update keeps the panel above the fish every frame. Die hands the fish
 * back to FishMgr and the panel back to FishScoreMgr.
 */
using DG.Tweening;
using UnityEngine;
using PathologicalGames;
using System.Linq;
using UnityEngine.UI;
namespace NorvaBex.GameClient.Fish
{
    public class FarmFishBehaviour : FishBehaviour
    {
        [HideInInspector]
        public FarmFishInfo m_farmFishInfo;
        [HideInInspector]
        public Transform m_fishStatusTf;
        public void SetInfo(FarmFishInfo farmInfo, FishInfo _fishInfo,int pathId = -1)
        {
            if (suodingObj != null)
            {
                suodingObj.SetActive(false);
            }
            // The state flags are reset because a pooled instance can arrive still holding values
            // from its previous use.
            m_fishStatusTf = null;
            isOutScreen = false;
            isDying = false;
            isDead = false;
            hasShowed = false;
            fishInfo = _fishInfo;
            fishType = farmInfo.fishType;
            m_farmFishInfo = farmInfo;
            fishIndex = farmInfo.fishId;
            belongType = fishInfo.belongType;
            contactFishType = (int)fishInfo.contactFishType;
            rate = fishInfo.rate;
            limit = fishInfo.limit;
            fishName = fishInfo.name;
            outScreenOffset = fishInfo.outScreenOffset;
            // Every child renderer gets the draw order that FishMgr keeps for this fish type, so
            // all parts of the fish sort as one.
            fishOrder = FishMgr.Get().GetFishOrder((FishType)fishType);
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (var item in renderers)
            {
                item.sortingOrder = fishOrder;
            }
            SetCollide(true);
            SetSuoDing();
            PathId = pathId;
            // The panel must exist before the Find calls below and before UpdateFarmFishInfo,
            // which all dereference it.
            m_fishStatusTf = FishScoreMgr.Get().CreatefarmFishStatus();
            var btn_getReward = m_fishStatusTf.Find("GetReward/Button").GetComponent<Button>();
            btn_getReward.onClick.AddListener(GetReward);
            {
                bool isMaster = m_farmFishInfo.masterId == NetObjMgr.Instance.GetMainRole().GetString("Uid");
                // FishOwner is shown here first, and UpdateFarmFishInfo may then hide it again if
                // a reward can be claimed.
                Utilss.SetActive(m_fishStatusTf.Find("FishOwner"), true);
                var myMasterName = m_fishStatusTf.Find("FishOwner/MyMasterName");
                var otherMasterName = m_fishStatusTf.Find("FishOwner/OtherMasterName").GetComponent<Text>();
                myMasterName.gameObject.SetActive(isMaster);
                otherMasterName.gameObject.SetActive(!isMaster);
                UpdateFarmFishInfo();
                if (!isMaster)
                {
                    otherMasterName.text = m_farmFishInfo.masterName;
                }
            }
        }
        private void GetReward()
        {
            FishMgr.Get().FarmFishGetReward(fishIndex);
        }
        public void UpdateFarmFishInfo()
        {
            var myId = NetObjMgr.Instance.GetMainRole().GetString("Uid");
            // The two lines show exactly one of the FishOwner and GetReward groups. GetReward
            // appears only when a reward is claimable and the local player owns the fish. For
            // example, a claimable fish owned by someone else still shows FishOwner.
            Utilss.SetActive(m_fishStatusTf.Find("FishOwner"),!m_farmFishInfo.canGetReward || m_farmFishInfo.masterId != myId);
            Utilss.SetActive(m_fishStatusTf.Find("GetReward"), m_farmFishInfo.canGetReward && m_farmFishInfo.masterId == myId);
            if (!m_farmFishInfo.canGetReward)
            {
                string costStr;
                // costType 1 shows the plain value with one currency label. Any other costType
                // shows the value tinted, with the other currency label.
                if (m_farmFishInfo.costType == 1)
                {
                    costStr = string.Concat(m_farmFishInfo.fishValue, "金币");
                }
                else
                {
                    costStr = string.Concat("<color=#75F0F6FF>", m_farmFishInfo.fishValue, "魔晶</color>");
                }
                m_fishStatusTf.Find("FishOwner/FishValue").GetComponent<Text>().text = costStr;
            }
            SetFishSize();
        }
        private void SetFishSize()
        {
            int size = m_farmFishInfo.fishSize;
            for (int i = 0; i < transform.childCount; i++)
            {
                // Only the child at index size-1 stays active, so a size of 2 shows child 1. A
                // size of 0, or one above childCount, hides all children.
                Utilss.SetActive(transform.GetChild(i), size == i + 1);
            }
        }
        void Update()
        {
            if (m_fishStatusTf)
            {
                var posInUi = SuperUtils.SceneToUiPos(transform.position);
                // The panel is placed 60 UI units above the fish's converted screen position.
                m_fishStatusTf.localPosition = new Vector3(posInUi.x, posInUi.y + 60, 0);
            }
        }
        public override void Die() {
            isDying = true;
            SetCollide(false);
            isDying = false;
            isDead = true;
            FishMgr.Get().DespawnSingleFish(this);
            if (m_fishStatusTf)
            {
                FishScoreMgr.Get().DespawnPrefab(m_fishStatusTf);
                // The reference is cleared so that Update stops moving a panel that has gone back
                // to its pool.
                m_fishStatusTf = null;
            }
        }
    }
}
