/*
 * Handles taps on the farm background. The click is turned into a 2D raycast at the mouse
 * position, and a hit on a collider whose name contains "fish" opens a catch-info panel through
 * Lua, unless the fish belongs to the local player. A static instance, set in Awake, gives other
 * code access.
 */
using System;
using DG.Tweening;
using NorvaBex;
using NorvaBex.GameClient;
using NorvaBex.GameClient.Fish;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using NorvaBex.GameClient.UI;

public class FarmFishGameMgr : MonoBehaviour
{
    [HideInInspector] public GameObject backGround;
    private static FarmFishGameMgr instance;

    public static FarmFishGameMgr Get()
    {
        return instance;
    }

    void Awake()
    {
        // The last instance to wake replaces any earlier one; Get returns null before any Awake.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The "BG" child must exist when Start runs, or Find returns null and the click hookup
        // fails.
        backGround = transform.Find("BG").gameObject;
        // OnBackGroundClick does not use the event data it is given; it reads the mouse position
        // itself.
        UGUIClickListener.Get(backGround).onClick = (eventData) => { OnBackGroundClick(eventData); };
    }

    public void OnBackGroundClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Vector3 pos = Input.mousePosition;
        // A zero direction makes the cast test only the point under the cursor.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(pos), Vector2.zero);
        if (hit.collider != null && hit.collider.name.Contains("fish"))
        {
            // The fish component sits on the collider's parent, not on the collider itself.
            FarmFishBehaviour fishBehaviour = hit.collider.transform.parent.GetComponent<FarmFishBehaviour>();
            // A fish whose masterId equals the main role's "Uid" is the player's own, so a message
            // panel is shown and no catch panel opens.
            if (fishBehaviour.m_farmFishInfo.masterId == NetObjMgr.Instance.GetMainRole().GetString("Uid")) {
                Util.ShowReconnectPanel(true,"这是你的鱼苗无法捕捉",2.0f,true);
                return;
            }
            SimpleJson.JsonObject jsonObject=new SimpleJson.JsonObject();
            jsonObject["uiName"] = "CatchFishInfoPanel";
            // parm1 carries the fish data as a JSON string built by GetFarmFishData.
            jsonObject["parm1"]  = GetFarmFishData(fishBehaviour.m_farmFishInfo);
            GlobalCSharpCallLua.Get().CLOpenUIAsyncOfS(jsonObject.ToString());
        }
    }

    public string GetFarmFishData(FarmFishInfo info)
    {
        return (new SimpleJson.JsonObject {
            ["fishName"]   = info.fishName,
            ["costNum"]    = info.Cost,
            ["valueNum"]   = info.fishValue,
            ["costType"]   = info.costType,
            ["masterId"]   = info.masterId,
            ["fishId"]     = info.fishId,
            ["fishAllTimes"] = info.fishAllTimes,
            ["fishCatchTimes"] = info.fishCatchTimes
        }).ToString();

    }
}
