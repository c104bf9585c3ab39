/*
 * Drives a fish built from DragonBones armatures, meshes and an optional Animator. SetInfo gives a
 * reused instance fresh state, sorting orders, colours and bubbles, and it relies on the component
 * arrays that Awake caches. CheckOutScreen accumulates Time.deltaTime and asks FishMgr to despawn
 * the fish once it has left the screen or its time is up. TakeDamage tints the meshes and
 * ResetFishColor restores white, while Die stops the fish and plays its death clip before the
 * SetDead coroutine. For fishType 140 five joints are cached, and SetSuoDing and
 * LeilongSuoDingParent keep the effect object on one of those joints.
 */
using System;
using DG.Tweening;
using DragonBones;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
	public class FishDragonBehaviour : FishBehaviour
	{
		public override void Awake()
		{
			// Renderers and armatures are searched in children, but the three collider kinds only
			// on this object.
			meshRenders = GetComponentsInChildren<MeshRenderer>();
			armatureComponets = GetComponentsInChildren<UnityArmatureComponent>();
			spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
			boxCollider2ds = GetComponents<BoxCollider2D>();
			capsuleCollider2ds = GetComponents<CapsuleCollider2D>();
			circleCollider2ds = GetComponents<CircleCollider2D>();
			ani = GetComponent<Animator>();
			skinnedMesh = GetComponentInChildren<SkinnedMeshRenderer>();
		}

		public override void CheckOutScreen()
		{
			// The fish with this name ignores screen bounds: it runs on a timer and reattaches its
			// effect object to a joint on every call.
			if (fishName == "雷龙")
			{
				if (suodingObj != null)
				{
					suodingObj.transform.SetParent(LeilongSuoDingParent().transform, false);
					suodingObj.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
					// Parenting with worldPositionStays false, then setting world rotation and
					// position, puts the effect unrotated at the joint, 3 units lower in z.
					suodingObj.transform.position = new Vector3(LeilongSuoDingParent().transform.position.x, LeilongSuoDingParent().transform.position.y, LeilongSuoDingParent().transform.position.z - 3f);
				}
				existenceTime += Time.deltaTime;
				// From 110 s the Animator gets isEnd and CheckAniIsEnd may despawn the fish; from
				// 125 s isOutScreen is also set. Without an Animator neither step runs.
				if (existenceTime >= 110f && ani != null)
				{
					ani.SetBool("isEnd", true);
					CheckAniIsEnd();
					if (existenceTime >= 125f)
					{
						isOutScreen = true;
					}
				}
				return;
			}
			// hasShowed latches the first time the fish is inside the band, so a fish that spawns
			// off screen is not despawned before it enters.
			if (Mathf.Abs(transform.localPosition.x) < ResolutionMgr.Get().curLimitX && Mathf.Abs(transform.localPosition.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY)
			{
				isOutScreen = false;
				if (!hasShowed)
				{
					hasShowed = true;
				}
			}
			else
			{
				isOutScreen = true;
			}
			// Once the fish has been seen, a finished path despawns it wherever it is.
			if (fishMovement.isMoveEnd && hasShowed)
			{
				FishMgr.Get().DespawnSingleFish(this);
				return;
			}
			// The despawn test is wider than the visibility test, using curLimitX + 2 on x and
			// this fish's limit.y on y. With curLimitX 10, the fish counts as visible below 10 and
			// despawns beyond 12.
			if (Mathf.Abs(transform.localPosition.x) > ResolutionMgr.Get().curLimitX + 2f || Mathf.Abs(transform.localPosition.y) > limit.y * ResolutionMgr.Get().adaptionScaleY)
			{
				if (hasShowed)
				{
					FishMgr.Get().DespawnSingleFish(this);
				}
			}
		}

		public void CheckAniIsEnd()
		{
			info = ani.GetCurrentAnimatorStateInfo(0);
			// normalizedTime reaching 1 on layer 0 means the chu state has played through once.
			if (info.IsName("chu") && info.normalizedTime >= 1f)
			{
				isOutScreen = false;
				existenceTime = 0f;
				FishMgr.Get().DespawnSingleFish(this);
			}
		}

		public override void SetInfo(int fishType, int fishIndex, FishInfo _fishInfo, int pathId = -1)
		{
			// Every per-life flag and the timer are reset, so a despawned instance given new info
			// does not carry over old state.
			isOutScreen = false;
			isDying = false;
			isDead = false;
			hasShowed = false;
			existenceTime = 0f;
			fishInfo = _fishInfo;
			this.fishType = fishType;
			this.fishIndex = fishIndex;
			belongType = fishInfo.belongType;
			contactFishType = (int)fishInfo.contactFishType;
			rate = fishInfo.rate;
			limit = fishInfo.limit;
			fishName = fishInfo.name;
			fishOrder = FishMgr.Get().GetFishOrder((FishType)fishType);
			for (int i = 0; i < armatureComponets.Length; i++)
			{
				armatureComponets[i].sortingOrder = fishOrder;
				PlayAni(armatureComponets[i].animation, "daiji", -1);
			}
			for (int j = 0; j < spriteRenderers.Length; j++)
			{
				// Sprites named with circle draw one order below the body.
				if (spriteRenderers[j].name.Contains("circle"))
				{
					spriteRenderers[j].sortingOrder = fishOrder - 1;
				}
				else
				{
					spriteRenderers[j].sortingOrder = fishOrder;
				}
			}
			for (int k = 0; k < meshRenders.Length; k++)
			{
				meshRenders[k].material.color = Color.white;
			}
			if (skinnedMesh != null)
			{
				skinnedMesh.material.color = Color.white;
			}
			// Find returns null for a missing path, so .gameObject then throws; fishType 140 needs
			// this exact hierarchy.
			if (this.fishType == 140)
			{
				join1 = transform.Find("SLCX_Long_joint1").gameObject;
				join4 = transform.Find("SLCX_Long_joint1/joint2/joint3/joint4").gameObject;
				join7 = transform.Find("SLCX_Long_joint1/joint2/joint3/joint4/joint5/joint6/joint7").gameObject;
				join11 = transform.Find("SLCX_Long_joint1/joint2/joint3/joint4/joint5/joint6/joint7/joint8/joint9/joint10/joint11").gameObject;
				join17 = transform.Find("SLCX_Long_joint1/joint2/joint3/joint4/joint5/joint6/joint7/joint8/joint9/joint10/joint11/joint12/joint13/joint14/joint15/joint16/joint17").gameObject;
			}
			// SetSuoDing comes after fishOrder and the joints are set, because it uses both.
			SetCollide(true);
			SetSuoDing();
			if (belongType == 11 && NetObjMgr.Instance.GetDesk().GetInt("Type") == 0)
			{
				QiPaoMgr.Get().SpawnQiPao(this, "打中我就可以使用炮台技能哦！", fishOrder);
			}
			// For desk Type 8 no bubble appears, because the first bubble needs Type 0 and the
			// list below is skipped.
			if (NetObjMgr.Instance.GetDesk().GetInt("Type") == 8)
			{
				return;
			}
			if (this.fishType == 21 || this.fishType == 22 || this.fishType == 23 || this.fishType == 24 || this.fishType == 80 || this.fishType == 107 || this.fishType == 108 || this.fishType == 109 || this.fishType == 120)
			{
				string msg = (this.fishType == 80) ? "打中我就会获得奖券哦！" : "打中我就有机会获得奖券哦！";
				QiPaoMgr.Get().SpawnQiPao(this, msg, fishOrder);
			}
		}

		private void PlayAni(DragonBones.Animation ani, string name, int times = -1)
		{
			ani.Play(name, times);
		}

		public override void Die()
		{
			isDying = true;
			// Collisions go off and speed drops to zero before the die clip plays. Clearing
			// ObjectToManipulate detaches the fish from the rotate helper.
			SetCollide(false);
			if (fishMovement != null)
			{
				fishMovement.SetSpeed(0f);
				fishMovement.rotate.ObjectToManipulate = null;
			}
			for (int i = 0; i < armatureComponets.Length; i++)
			{
				PlayAni(armatureComponets[i].animation, "die", 1);
			}
			StartCoroutine(SetDead());
		}

		public override void TakeDamage(bool isMine)
		{
			damageStart = true;
			last = DateTime.Now;
			for (int i = 0; i < meshRenders.Length; i++)
			{
				meshRenders[i].material.color = new Color(0.80784315f, 0.34901962f, 0.34901962f);
			}
			if (skinnedMesh != null)
			{
				skinnedMesh.material.color = new Color(0.80784315f, 0.34901962f, 0.34901962f);
			}
			// Hit audio plays only when isMine is true, while catch audio plays on every hit.
			if (isMine)
			{
				MB_Singleton<GlobalCSharpCallLua>.Get().PlayHitFishAudio(belongType);
			}
			MB_Singleton<GlobalCSharpCallLua>.Get().PlayCatchFishAudio(belongType);
		}

		public override void ResetFishColor()
		{
			for (int i = 0; i < meshRenders.Length; i++)
			{
				// A 0.001 s DOTween tween returns the colour to white almost at once.
				meshRenders[i].material.DOColor(Color.white, 0.001f);
			}
			if (skinnedMesh != null)
			{
				skinnedMesh.material.DOColor(Color.white, 0.001f);
			}
			damageStart = false;
		}

		public override void SetSuoDing()
		{
			if (NetObjMgr.Instance.GetMainRole() == null)
			{
				return;
			}
			if (suodingObj == null)
			{
				// The effect is instantiated once per instance and then reused on later spawns.
				suodingObj = UnityEngine.Object.Instantiate<GameObject>(Context.Game.Loader.LoadAsset<GameObject>("Assets/Art/Effect/Particles/VFX_DaoJu_SuoDing.prefab", false));
			}
			// Because SetParent is called with worldPositionStays false, these local values
			// survive under the new parent.
			suodingObj.transform.localScale = Vector3.one;
			suodingObj.transform.localPosition = Vector3.zero;
			if (fishType == 140)
			{
				suodingObj.transform.SetParent(join1.transform, false);
				suodingObj.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
			else
			{
				suodingObj.transform.SetParent(transform, false);
			}
			suodingObj.transform.GetComponent<Renderer>().sortingOrder = fishOrder + 1;
			// The effect is shown only when LockEnd is positive, the gun has no locked fish and
			// rate is at least 60.
			if (NetObjMgr.Instance.GetMainRole().GetLong("LockEnd") > 0L && GunMgr.Get().lockFish == null && rate >= 60)
			{
				suodingObj.SetActive(true);
				return;
			}
			suodingObj.SetActive(false);
		}

		public GameObject LeilongSuoDingParent()
		{
			// Joints are tried from 1 to 17, and the first inside limitX and the scaled limitY
			// wins, with join1 as the fallback. This test uses limitX, not the curLimitX that
			// CheckOutScreen uses.
			if (join1 && (Mathf.Abs(join1.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(join1.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return join1;
			}
			if (join4 && (Mathf.Abs(join4.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(join4.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return join4;
			}
			if (join7 && (Mathf.Abs(join7.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(join7.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return join7;
			}
			if (join11 && (Mathf.Abs(join11.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(join11.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return join11;
			}
			if (join17 && (Mathf.Abs(join17.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(join17.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return join17;
			}
			return join1;
		}

		private UnityArmatureComponent[] armatureComponets;

		private MeshRenderer[] meshRenders;

		private SkinnedMeshRenderer skinnedMesh;

		private Animator ani;

		private AnimatorStateInfo info;

		/// <summary>
		/// Seconds that CheckOutScreen accumulates for the timed fish; SetInfo and CheckAniIsEnd
		/// set it back to zero.
		/// </summary>
		private float existenceTime;

		/// <summary>
		/// The joint fields are assigned only for fishType 140.
		/// </summary>
		private GameObject join1;

		private GameObject join4;

		private GameObject join7;

		private GameObject join11;

		private GameObject join17;
	}
}
