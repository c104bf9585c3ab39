/*
 * Shows a dropped award as a grid of pooled icons that fade in one by one, then fly together to a
 * target point and return to the pool. A coroutine then shows a tip with the item name and full
 * count above the seat's lucky disk, and finally despawns the tip and this panel. Awake must run
 * before InitView, because it caches the grid, the child transforms, the pool and both prefabs.
 * Icons are capped at maxNum, but the tip always shows the uncapped count.
 */
using DG.Tweening;
using NorvaBex.GameClient;
using static NorvaBex.GameClient.Context;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 掉落奖励展示
/// </summary>
public class DropAwardPanel : MonoBehaviour
{
    /// <summary>
    /// Its constraintCount is recomputed on every InitView call from the number of icons shown.
    /// </summary>
    private GridLayoutGroup m_grid;

    /// <summary>
    /// The same pool supplies the icons and the tip, and it also takes back this panel when the tip
    /// ends.
    /// </summary>
    private SpawnPool RedPagePool;
    private Transform dropAwardPrefab;
    private Transform dropTipPrefab;

    /// <summary>
    /// Hidden at the start of InitView, moved to the target and shown when the last icon arrives,
    /// and hidden again when the tip finishes.
    /// </summary>
    private Transform effectTf;
    /// <summary>
    /// Arriving icons are reparented here before despawn, so they leave the grid.
    /// </summary>
    private Transform otherTf;

    /// <summary>
    /// The grid holds at most 10 * 4 = 40 icons.
    /// </summary>
    private int width = 10;                          // 子弹头行数
    private int height = 4;                          // 子弹头列数
    int maxNum;


    void Awake()
    {
        m_grid = transform.Find("Grid").GetComponent<GridLayoutGroup>();
        effectTf = transform.Find("EndEffect");
        otherTf = transform.Find("OthenGrid");

        RedPagePool = PoolManager.Pools["RedPagePool"];
        dropAwardPrefab = RedPagePool.prefabs["DropAwardItem"];
        dropTipPrefab = RedPagePool.prefabs["DropAwardTip"];

        maxNum = width * height;
    }

    /// <summary>
    /// 展示掉落奖励并飞向目标位置
    /// </summary>
    public void InitView(int count, string typeName, int seatId)
    {
        // Example: count 55 shows 40 icons while the tip still reads 55. With count 0 no icon
        // spawns and the end effect never shows, but the tip still pops after 3.2 seconds.
        int showNum = Mathf.Min(maxNum, count);
        // More than 16 icons are laid out in 4 lines, for example 30 gives a constraint count of
        // ceil(30 / 4) = 8; up to 16 it tries a square, for example 10 gives 4.
        if (showNum > height * height)
        {
            m_grid.constraintCount = (int)Mathf.Ceil(showNum / (float)height);
        }
        else
        {
            m_grid.constraintCount = (int)Mathf.Ceil(Mathf.Sqrt(showNum));
        }
        Utilss.SetActive(effectTf, false);

        Vector3 endPos = new Vector3(0, 0, 0);
        // The desk type is read on every call but is only consulted in the rookie branch below.
        int iType = NetObjMgr.Instance.GetDesk().GetInt("Type");
        // 新手判断蓝券飞向何处时，打死BOSS的位置不同
        if (NetObjMgr.Instance.GetMainRole().GetInt("RookieActLeftTime") != 0)
        {
            if (iType == 0 || iType == 1 || iType == 2 || iType == 3
             || iType == 9 || iType == 10 || iType == 11 || iType == 16)
            {
                if (typeName == "item_color_ticket_1")
                {
                    endPos = new Vector3(0, 2.35f, 0);
                }
                else
                {
                    endPos = GunMgr.Get().panelGunList[seatId].gunObj.transform.position;
                }
            }
            else
            {
                endPos = GunMgr.Get().panelGunList[seatId].gunObj.transform.position;
            }
        }
        else
        {
            endPos = GunMgr.Get().panelGunList[seatId].gunObj.transform.position;
        }

        for (int i = 0; i < showNum; i++)
        {
            // Spawning under the grid lets the layout place the icon. Its frame stays hidden until
            // its fade completes.
            Transform inst = RedPagePool.Spawn(dropAwardPrefab, m_grid.transform);
            Transform instUIFrame = inst.Find("UIFrame");
            Utilss.SetActive(instUIFrame, false);

            Image icon = inst.Find("UIFrame/icon").GetComponent<Image>();
            if (i == 0)
            {
                // The display sound plays once per call, not once per icon.
                GlobalCSharpCallLua.Get().PlayAudio("propdisplay");
            }
            // SetBg loads the sprite again for every icon, even though typeName is the same each
            // time.
            SetBg(typeName, icon);

            // Staggers the icons: icon i shows after i * 0.1 seconds.
            icon.DOFade(1, i * 0.1f).onComplete = () => {
                Utilss.SetActive(instUIFrame, true);
            };


            Vector3 startPos = inst.position;
            Vector3 controlPos = new Vector3(startPos.x, startPos.y + 2f, 0);

            // A C# for loop shares one variable across iterations, so each closure needs its own
            // copy for the last-icon check below.
            int index = i;
            // 飞向目标点
            inst.DOMove(endPos, 0.8f).SetEase(Ease.Linear).SetDelay((((showNum * 0.1f) + 0.4f) + 2f)).onComplete = () => {
                Utilss.SetActive(instUIFrame, false);
                var awardItem = inst.GetComponent<DropAwardItem>();
                // 已被删除，没必要移除子节点了
                if (!awardItem.hasBeenDespawned)
                {
                    // 先从父节点中移除啊
                    inst.SetParent(otherTf);
                    RedPagePool.Despawn(inst);
                    awardItem.hasBeenDespawned = true;
                }

                // The end effect is triggered by the last icon's tween only.
                if (index == showNum - 1)
                {
                    // The effect is moved to the shared target before it is shown, so it plays
                    // where the icons land.
                    effectTf.position = endPos;
                    Utilss.SetActive(effectTf, true);
                }
            };
        }
        // The tip waits until the last flight has ended, for example 10 icons give 1 + 1.2 + 2 =
        // 4.2 seconds.
        float time = showNum * 0.1f + 1.2f + 2f;

        // The coroutine runs on this panel, and the panel is despawned at its end.
        StartCoroutine(DelayPopTip(count, typeName, seatId, time));
    }

    /// <summary>
    /// The tip spawns under the pool's own transform rather than this panel. It starts at the
    /// seat's lucky disk, holds for 2 seconds, then rises 1.5 units over 0.5 seconds.
    /// </summary>
    public IEnumerator DelayPopTip(int count, string typeName, int seatId, float time)
    {
        yield return new WaitForSeconds(time);

        Transform nodePool = RedPagePool.transform;
        Transform dropTipItem = RedPagePool.Spawn(dropTipPrefab, nodePool);


        Vector3 startPos = GunMgr.Get().panelGunList[seatId].luckyDisk.transform.position;
        Vector3 endPos = new Vector3(startPos.x, startPos.y + 1.5f, 0);
        dropTipItem.position = startPos;

        // The label is the configured item name followed by "*" and the full count, for example
        // the name then "*55".
        string item_name = GlobalCSharpCallLua.Get().getItemConfig(typeName, "itemName") + "*" + count;
        dropTipItem.Find("Text").GetComponent<Text>().text = item_name;

        // 移动到幸运转盘， 展示奖励名字
        dropTipItem.DOMove(endPos, 0.5f).SetEase(Ease.Linear).SetDelay(2).onComplete = () => {
            // The effect is hidden, the tip is returned to the pool, and then this panel itself
            // goes back to RedPagePool.
            Utilss.SetActive(effectTf, false);
            RedPagePool.Despawn(dropTipItem);
            RedPagePool.Despawn(transform);
        };
    }


     /// <summary>
    /// 设置背景图
    /// </summary>
    /// <param name="typeName"></param>
    /// <param name="bg"></param>
    public void SetBg(string typeName, Image bg)
    {
        // Unknown type names leave the image sprite as it was.
        switch (typeName)
        {
              // Each known type name maps to one sprite path under the icon folder.
              case "ico_gold_1":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/icon_hall_jb.png");
                break;
            case "item_diamond_1":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/icon_hall_zs.png");
                break;
            case "item_color_ticket_1":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/icon_currency_voucher_00.png");
                break;
            case "item_skill_normal_bomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_bomb_03.png");
                break;
            case "item_skill_missile":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_bomb_04.png");
                break;
            case "item_skill_nbomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_bomb_05.png");
                break;
            case "item_skill_hbomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_bomb_06.png");
                break;
            case "item_skill_bind_bomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_BombDebris_01.png");
                break;
            case "item_debris_normal_bomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_BombDebris_02.png");
                break;
            case "item_debris_missile":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_BombDebris_03.png");
                break;
            case "item_debris_nbomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_BombDebris_04.png");
                break;
            case "item_debris_hbomb":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_BombDebris_05.png");
                break;
            case "item_pkg_spirit_stone":
                print("屏蔽了 error!!!!");
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_huolingshi_00.png");
                break;
            case "item_debris_ChuXi":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_chuxipaotai_01.png");
                break;
            case "item_YellowWafer":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_yuanjing_yellow.png");
                break;
            case "item_RedWafer":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_yuanjing_red.png");
                break;
            case "item_PurpleWafer":
                bg.sprite = Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/icon/ico_yuanjing_violet.png");
                break;
            default:
                break;
        }
    }
}
