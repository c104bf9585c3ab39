/*
 * Shows one dropped reward: SetInfo picks an icon by a 1-based item type, draws up to four digit
 * sprites for the count, picks a target from the seat's gun slot, and Play builds a DOTween
 * sequence that moves the item there. Coins bounce near a randomly shifted start, while other
 * items scale up and hold. Both end with a linear move whose duration grows with distance. When
 * that last tween completes, PlayOver plays a sound and hands the object back to DropItemMgr.
 * OnDespawned kills the tweens kept in tweenList, and a static counter gives each counted drop its
 * own band of sorting orders.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
namespace NorvaBex.GameClient.Fish {
public class DropItem : MonoBehaviour {
	/// <summary>
	/// itemType and ItemType are two separate fields, and both setup methods write both; Play,
	/// PlayScale and PlayOver read itemType, while SetInfo's type 43 test and GetDropItemOrder read
	/// ItemType.
	/// </summary>
	private int itemType = 1;
	
	/// <summary>
	/// Target used for item type 43 instead of a gun slot.
	/// </summary>
	public Vector3 topPos = new Vector3 (00,  3, 0);
	/// <summary>
	/// Each array holds four targets, picked with GunMgr's indexList value for the seat minus one,
	/// so that value must be 1 to 4; SetInfo uses gunPoses1 for coins and gunPoses3 for other items
	/// except 43.
	/// </summary>
	public Vector3[] gunPoses1 = new Vector3[] { new Vector3(-3.9f, -3f, 0), new Vector3(3.9f, -3f, 0), new Vector3(3.9f, 3, 0), new Vector3(-3.9f, 3, 0)};
	public Vector3[] gunPoses2 = new Vector3[] { new Vector3(3.9f, 3f, 0), new Vector3(-3.9f, 3, 0), new Vector3(-3.9f, -3, 0), new Vector3(3.9f, -3, 0)};
	public Vector3[] gunPoses3 = new Vector3[] { new Vector3(-2.5f, -3f, 0), new Vector3(2.5f, -3f, 0), new Vector3(2.5f, 3, 0), new Vector3(-2.5f, 3, 0)};
	
	/// <summary>
	/// Local positions of the nums group, indexed by digit count minus one: x 0.27 for one digit
	/// through -0.37 for four, shifting the group left as it grows wider.
	/// </summary>
	private Vector3[] numsPos = new Vector3[] { new Vector3(0.27f, 0, 0), new Vector3(0.07f, 0, 0), new Vector3(-0.17f, 0, 0), new Vector3(-0.37f, 0, 0)};

	public SpriteRenderer iconSprite;

	public Animator ani;
	public AnimatorControllerParameter[] controllers;

	public GameObject nums;
	public GameObject num1;
	public GameObject num2;
	public GameObject num3;
	public GameObject num4;

	public GameObject bgLight;

	public GameObject chenghao;

	private float moveDistance;

    /// <summary>
    /// Icon paths without extension, indexed by item type minus one; a type of 0 or one past the
    /// last entry throws IndexOutOfRangeException when the sprite is loaded.
    /// </summary>
    private static string[] itemPathes = new string[]
    {
        "Assets/Art/ZZTextures/icon/icon_hall_zs",
        "Assets/Art/ZZTextures/icon/icon_hall_zs",
        "Assets/Art/ZZTextures/icon/icon_currency_voucher_00",
        "Assets/Art/ZZTextures/icon/ico_skill_02",
        "Assets/Art/ZZTextures/icon/ico_skill_03",
        "Assets/Art/ZZTextures/icon/ico_bomb_02",
        "Assets/Art/ZZTextures/icon/ico_BombDebris_02",
        "Assets/Art/ZZTextures/icon/ico_BombDebris_03",
        "Assets/Art/ZZTextures/icon/ico_BombDebris_04",
        "Assets/Art/ZZTextures/icon/ico_BombDebris_05",
        "", //炸弹
        "Assets/Art/ZZTextures/icon/item12",
        "Assets/Art/ZZTextures/icon/ico_gemstone_02",
        "Assets/Art/ZZTextures/icon/ico_gemstone_03",
        "Assets/Art/ZZTextures/icon/ico_skill_05",
        "Assets/Art/ZZTextures/icon/ico_gemstone_01",
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_01",//上聽
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_02",//相公
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_03",//摸寶
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_04",//非戰鬥
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_05",//連對改單
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_05",//莊家
        "Assets/Art/ZZTextures/Mahjong/ico_mahjong_07",//杠
        "Assets/Art/ZZTextures/icon/ico_huolingshi_02",//火灵石
        //鱼种
        "Assets/Art/ZZTextures/icon/ico_artillery_10_fragment",   //暗刚鱼
        "Assets/Art/ZZTextures/icon/ico_fish_ankangyu_fragment", //暗抗鱼
        "Assets/Art/ZZTextures/icon/ico_fish_haimajiangjun_fragment",//海马将军
        "Assets/Art/ZZTextures/icon/ico_fish_zhuque_fragment",//朱雀
        "Assets/Art/ZZTextures/icon/ico_fish_chuanzhang_fragment",//船长
        "Assets/Art/ZZTextures/icon/ico_artillery_04_fragment",//财神
        "Assets/Art/ZZTextures/icon/ico_bomb_06", //8000
        "Assets/Art/ZZTextures/icon/ico_yuanjing_violet", //紫
        "Assets/Art/ZZTextures/icon/ico_yuanjing_red", //红
        "Assets/Art/ZZTextures/icon/ico_yuanjing_yellow", //金
        "Assets/Art/ZZTextures/icon/ico_bomb_03", //9000
        "Assets/Art/ZZTextures/icon/ico_bomb_04", //10000
        "Assets/Art/ZZTextures/icon/ico_bomb_05", //100000
        "Assets/Art/ZZTextures/icon/ico_bomb_06", //1000000
        "Assets/Art/ZZTextures/icon/ico_dantoubi_2",//单头鼻
        "Assets/Art/ZZTextures/icon/ico_skill_01",//森林之神技能宝箱
        "Assets/Art/ZZTextures/icon/ico_skill_04",//金龙禁界卡技能宝箱
        "Assets/Art/ZZTextures/icon/ico_skill_06",//幻神卡技能宝箱
				"Assets/Art/ZZTextures/PanelGame/ico_game_longzhu",//听牌之力

    };

    /// <summary>
    /// Creates tweenList before any despawn, since OnDespawned reads it without a null check.
    /// </summary>
    void Awake(){
		if (tweenList == null)
			tweenList = new System.Collections.ArrayList();
	}

	/// <summary>
	/// Prepares the sound, icon and count the same way SetInfo does, but starts no movement.
	/// </summary>
	public void initWith(Vector3 beginPos,Vector3 overPos,int itemType,int count = 0, float yieldTime = 0)
	{
		if (itemType == 1) {
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("goldicon_appear");
		}  else {
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("diamondicon_appear");
		}

		this.ItemType = itemType;

		ani.enabled = false;
		
		this.itemType = itemType;
		// Hides all digits first so a reused object shows none from its last drop; SetCountTxt
		// turns on only the ones it needs.
		num1.gameObject.SetActive (false);
		num2.gameObject.SetActive (false);
		num3.gameObject.SetActive (false);
		num4.gameObject.SetActive (false);

		// Type 1 is the coin: its path is index 0, and the branch below never shows a count for
		// it.
		iconSprite.sprite = Context.Game.Loader.LoadAsset<Sprite>(itemPathes[itemType-1]+".png");

		if (itemType != 1) {
			SetCountTxt (count,iconSprite);
		} else {
			chenghao.SetActive(false);
		}
	}

	private int ItemType = 1;//掉落物种类	
	/// <summary>
	/// Entry point for a new drop: sets up the look, then chooses the target from the seat's gun
	/// slot and starts the motion through Play.
	/// </summary>
	public void SetInfo(int seatId,Vector3 beginPos, int itemType,int count = 0, float yieldTime = 0){
		if (itemType == 1) {
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("goldicon_appear");
		}  else {
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("diamondicon_appear");
		}

		this.ItemType = itemType;

		ani.enabled = false;

		this.itemType = itemType;
		num1.gameObject.SetActive (false);
		num2.gameObject.SetActive (false);
		num3.gameObject.SetActive (false);
		num4.gameObject.SetActive (false);

		iconSprite.sprite = Context.Game.Loader.LoadAsset<Sprite>(itemPathes[itemType-1]+".png");

		if (itemType != 1) {
			SetCountTxt (count,iconSprite);
		} else {
			chenghao.SetActive(false);
		}

		Vector3 overPos = Vector3.zero;
		if (itemType == 1) {
			// Example: a seat whose indexList value is 2 sends a coin to gunPoses1[1], which is
			// (3.9, -3, 0).
			overPos = gunPoses1[GunMgr.Get().indexList[seatId]-1];
		} else if(ItemType == 43) {
			overPos = topPos;
		} else {
			overPos = gunPoses3[GunMgr.Get().indexList[seatId]-1];
		}
		Play(seatId,beginPos, overPos,yieldTime);
	}

	/// <summary>
	/// Splits count into thousands, hundreds, tens and ones and shows from the highest non-zero
	/// place down, keeping every lower place even when it is zero. Example: 305 gives wq 0, b 3, c
	/// 0, s 5, so the hundreds branch shows 3, 0, 5 with nums at numsPos[2] and num4 hidden.
	/// </summary>
	private void SetCountTxt(int count,SpriteRenderer iconSprite){
		// A zero count shows no digits and hides chenghao.
		if(count == 0) { chenghao.SetActive (false); return; }

		// wq is not capped at 9: a count of 12345 gives wq 12 and loads text_VIP_12.png for the
		// first digit.
		int wq = count / 1000;
		int b = count % 1000 / 100;
		int c = count % 100 / 10;
		int s = count % 10;

		// A fresh sorting order is taken only when a count is shown; chenghao and the digits sit 1
		// to 4 above it so they draw over the icon.
		iconSprite.sortingOrder = GetDropItemOrder();
		
		chenghao.SetActive (true);
		chenghao.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 1;

		if (wq > 0) {
			nums.transform.localPosition = numsPos[3];
			num1.gameObject.SetActive (true);
			num1.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 1;
			num1.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+wq+".png");
			
			num2.gameObject.SetActive (true);
			num2.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 2;
			num2.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+b+".png");
			
			num3.gameObject.SetActive (true);
			num3.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 3;
			num3.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+c+".png");
			
			num4.gameObject.SetActive (true);
			num4.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 4;
			num4.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+s+".png");
			return;
		}
		
		// Reached only for counts 100 to 999, so three digits are shown and num4 stays hidden.
		if (b > 0) {
			nums.transform.localPosition = numsPos[2];
			num1.gameObject.SetActive (true);
			num1.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 1;
			num1.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+b+".png");
			
			num2.gameObject.SetActive (true);
			num2.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 2;
			num2.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+c+".png");
			
			num3.gameObject.SetActive (true);
			num3.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 3;
			num3.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+s+".png");
			
			num4.gameObject.SetActive (false);
			return;
		}
		
		// Counts 10 to 99: for example, 50 shows 5 then 0.
		if (c > 0) {
			nums.transform.localPosition = numsPos[1];
			num1.gameObject.SetActive (true);
			num1.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 1;
			num1.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+c+".png");
			
			num2.gameObject.SetActive (true);
			num2.GetComponent<SpriteRenderer> ().sortingOrder = iconSprite.sortingOrder + 2;
			num2.GetComponent<SpriteRenderer> ().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+s+".png");
			
			num3.gameObject.SetActive (false);
			num4.gameObject.SetActive (false);
			return;
		}
		
		// Counts 1 to 9 use a single digit with nums at numsPos[0].
		if (s > 0) {
			nums.transform.localPosition = numsPos[0];

			num1.gameObject.SetActive (true);
			num1.GetComponent<SpriteRenderer>().sortingOrder = iconSprite.sortingOrder +1;
			num1.GetComponent<SpriteRenderer>().sprite = Context.Game.Loader.LoadAsset<Sprite>("Assets/Art/ZZTextures/DropItem/text_VIP_"+s+".png");

			num2.gameObject.SetActive (false);
			num3.gameObject.SetActive (false);
			num4.gameObject.SetActive (false);
			return;
		}
		
	}

	/// <summary>
	/// Sets scale, rotation and glow by type, places the item at begin, and fills sequence with the
	/// path to over; the final tween calls PlayOver, so the object is despawned only after the
	/// whole sequence has run.
	/// </summary>
	private void Play(int seatId,Vector3 begin, Vector3 over,float yieldTime = 0){

		if(itemType == 1){
			// coin_2 is set only for coins dropped for a seat other than the main role's; for the
			// main role's own seat it is reset, so a trigger left from an earlier drop does not
			// fire.
			if(seatId == NetObjMgr.Instance.GetMainRole().GetShort("SeatID",0)){
				ani.ResetTrigger("coin_2");
			}else{
				ani.SetTrigger("coin_2");
			}
			ani.enabled = true;
			transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			transform.Find("Nums/num1").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.Find("Nums/num2").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.Find("Nums/num3").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.Find("Nums/num4").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			// Coins are turned -90 degrees around z; the other branches zero the rotation, so a
			// reused coin's turn does not carry over.
			transform.localEulerAngles = new Vector3 (0, 0, -90);
			bgLight.SetActive(false);
		}
		else if(itemType == 2 || itemType == 3){
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);	
			transform.Find("Nums/num1").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			transform.Find("Nums/num2").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			transform.Find("Nums/num3").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			transform.Find("Nums/num4").transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			transform.localEulerAngles = Vector3.zero;
			bgLight.SetActive(true);			
		}
			else {
			transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);	
			transform.Find("Nums/num1").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.Find("Nums/num2").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.Find("Nums/num3").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.Find("Nums/num4").transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			transform.localEulerAngles = Vector3.zero;
			bgLight.SetActive(false);
		}
	
		transform.position = begin;
		Vector3 dir = begin - over;
		int upDown = 0;
		// The addition belongs to the else branch only, so this yields -1 when the start is above
		// the target and 1 otherwise. It is never 0, so the coin's bounce always goes towards the
		// target's side.
		upDown = (dir.y>0)?-1:0 + 1;
		
		// moveDistance sets the final move time at 0.18 s per unit and PlayScale's shrink time at
		// 0.2 s per unit; a distance of 10 gives 1.8 s and 2 s.
		moveDistance = Vector3.Distance(begin, over);

		// A new Sequence for each play: a finished one is killed and takes no more tweens.
		sequence = DOTween.Sequence ();//生成Sequence
		Tween tween;

		if(itemType != 1){
			float scaleValue = 1;
			float scaleTime = 0.4f;

			// Type 2 grows to 0.75 and type 43 snaps to 0.2 in 0.1 s; other non-coin items grow to
			// 1 in 0.4 s.
			if(itemType == 2){
				scaleValue = 0.75f;		
			}else if(itemType == 43){
				scaleValue = 0.2f;
				scaleTime = 0.1f;
			}
			sequence.Append(transform.DOScale(scaleValue,scaleTime));
			// Moving to begin, where the item already is, holds it still for 1 s before PlayScale
			// starts.
			sequence.Append(transform.DOMove(begin,1).OnComplete(PlayScale));
		}
		else
		{
			// The coin's rest point is shifted by 0 to 2 units right and up, which spreads out
			// coins dropped together; upDown was worked out from the unshifted start.
			begin+= new Vector3(Random.Range(0f,2f),Random.Range(0f,2f),0);
			
			// The first tween carries the coin from the drop point to the shifted point. The next
			// ones bounce by 0.8 and then 0.6 units along upDown and settle, followed by a 0.3 s
			// hold and a yieldTime wait, giving 1.9 s plus yieldTime before the final move.
			tween = transform.DOMove(begin, 0.5f);AddTween(tween);
			tween = transform.DOMove(begin + upDown * Vector3.up * 0.8f, 0.4f);AddTween(tween);
			tween = transform.DOMove(begin , 0.3f);AddTween(tween);
			tween = transform.DOMove(begin + upDown * Vector3.up * 0.6f, 0.2f);AddTween(tween);
			tween = transform.DOMove(begin , 0.2f);AddTween(tween);
			// PlayScale does nothing for coins, because it only acts on types above 2.
			tween = transform.DOMove(begin , 0.3f).OnComplete(PlayScale);AddTween(tween);
			tween = transform.DOMove(begin , yieldTime);AddTween(tween);
		}
		
		// Linear easing keeps the speed fixed at about 5.6 units per second, whatever the
		// distance.
		tween = transform.DOMove(over, 0.3f * moveDistance * 0.6f).SetEase(Ease.Linear).OnComplete(PlayOver);
		AddTween(tween);
	}
	
	/// <summary>
	/// Holds the tweens added through AddTween so that OnDespawned can kill them.
	/// </summary>
	private ArrayList tweenList;
	DG.Tweening.Sequence sequence;//Sequence是一个特殊的Tween
	/// <summary>
	/// Appending in call order makes each tween start only when the previous one ends.
	/// </summary>
	void AddTween(Tween tween){
		if(tweenList == null)
			tweenList = new System.Collections.ArrayList();
		tweenList.Add(tween);
		sequence.Append(tween);
	}

	/// <summary>
	/// For types 3 and up, shrinks the item to 0.2 while the final move runs; types 1 and 2 keep
	/// their size.
	/// </summary>
	void PlayScale(){
		if (itemType > 2) {
			transform.DOScale(new Vector3(0.2f,0.2f,0.2f), 0.5f*moveDistance*0.4f);
		}
	}

	void PlayOver(){
		//播声音
		if(itemType == 1){
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("goldicon_disappear");
		} else if(itemType == 2){
			// Type 2 plays the appear sound again on arrival; all types above 2 use
			// prop_disappear.
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("diamondicon_appear");
		}else{
			MB_Singleton<GlobalCSharpCallLua>.Get().playAudio("prop_disappear");
		}

		// Hands this object back to DropItemMgr once the item has reached its target.
		MB_Singleton<DropItemMgr>.Get().DespawnDropItem(this);
	}
	
	private static int order = 10000;
	/// <summary>
	/// Each call moves the order up by 5, leaving room for the icon plus four digits at +1 to +4.
	/// The first call returns 10005. Past 11000 it restarts at 10000 for coins or 10001 for other
	/// items. The counter is shared by all drops, so items shown together get orders of their own.
	/// </summary>
	private int GetDropItemOrder(){
		if (order < 11000) {
			order += 5;
		} else {
			if(ItemType == 1){
				order = 10000;
			}else{
				order = 10001;
			}
		}
		return order;
	}

	 /// <summary>
	 /// Kills each tween added through AddTween and empties the list, so a reused object carries no
	 /// motion over from its last drop; tweenList must already exist, which Awake ensures.
	 /// </summary>
	 void OnDespawned(){
		for (int i = 0; i < tweenList.Count; i++) {
			((Tween)tweenList[i]).Kill();
		}
		tweenList.Clear();
	}
}
}
