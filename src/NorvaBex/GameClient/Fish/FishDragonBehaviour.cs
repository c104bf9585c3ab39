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
			this.meshRenders = base.GetComponentsInChildren<MeshRenderer>();
			this.armatureComponets = base.GetComponentsInChildren<UnityArmatureComponent>();
			this.spriteRenderers = base.GetComponentsInChildren<SpriteRenderer>();
			this.boxCollider2ds = base.GetComponents<BoxCollider2D>();
			this.capsuleCollider2ds = base.GetComponents<CapsuleCollider2D>();
			this.circleCollider2ds = base.GetComponents<CircleCollider2D>();
			this.ani = base.GetComponent<Animator>();
			this.skinnedMesh = base.GetComponentInChildren<SkinnedMeshRenderer>();
		}

		public override void CheckOutScreen()
		{
			// The "雷龙" target never uses the screen-bounds checks below. Its lifetime is timed by
			// existenceTime, and the lock marker is moved every frame onto whichever joint is
			// visible.
			if (this.fishName == "雷龙")
			{
				if (this.suodingObj != null)
				{
					this.suodingObj.transform.SetParent(this.LeilongSuoDingParent().transform, false);
					this.suodingObj.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
					// The marker is placed 3 units nearer the camera on z than the chosen joint,
					// and its rotation is zeroed because the joints turn as the body moves.
					this.suodingObj.transform.position = new Vector3(this.LeilongSuoDingParent().transform.position.x, this.LeilongSuoDingParent().transform.position.y, this.LeilongSuoDingParent().transform.position.z - 3f);
				}
				this.existenceTime += Time.deltaTime;
				// Past 110 seconds the Animator is told to play its end state, and every later
				// frame checks whether the "chu" state has finished. Despawning waits for that
				// clip, so 110 must stay below 125 or the exit animation never gets a chance to
				// play.
				if (this.existenceTime >= 110f && this.ani != null)
				{
					this.ani.SetBool("isEnd", true);
					this.CheckAniIsEnd();
					// From 125 seconds isOutScreen is forced true, even while the exit clip is
					// still running.
					if (this.existenceTime >= 125f)
					{
						this.isOutScreen = true;
					}
				}
				return;
			}
			if (Mathf.Abs(base.transform.localPosition.x) < ResolutionMgr.Get().curLimitX && Mathf.Abs(base.transform.localPosition.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY)
			{
				this.isOutScreen = false;
				if (!this.hasShowed)
				{
					this.hasShowed = true;
				}
			}
			else
			{
				this.isOutScreen = true;
			}
			// Despawning needs hasShowed, so a target that starts off-screen is never removed
			// before it has entered the view.
			if (this.fishMovement.isMoveEnd && this.hasShowed)
			{
				FishMgr.Get().DespawnSingleFish(this);
				return;
			}
			// The despawn bounds are 2 units wider on x than the visibility test, and y uses this
			// target's own limit. Between the two, isOutScreen is true but the target is kept.
			if (Mathf.Abs(base.transform.localPosition.x) > ResolutionMgr.Get().curLimitX + 2f || Mathf.Abs(base.transform.localPosition.y) > this.limit.y * ResolutionMgr.Get().adaptionScaleY)
			{
				if (this.hasShowed)
				{
					FishMgr.Get().DespawnSingleFish(this);
				}
			}
		}

		public void CheckAniIsEnd()
		{
			this.info = this.ani.GetCurrentAnimatorStateInfo(0);
			// normalizedTime reaching 1 means one full pass of the clip. existenceTime is reset
			// here because a pooled instance is reused.
			if (this.info.IsName("chu") && this.info.normalizedTime >= 1f)
			{
				this.isOutScreen = false;
				this.existenceTime = 0f;
				FishMgr.Get().DespawnSingleFish(this);
			}
		}

		public override void SetInfo(int fishType, int fishIndex, FishInfo _fishInfo, int pathId = -1)
		{
			this.isOutScreen = false;
			this.isDying = false;
			this.isDead = false;
			this.hasShowed = false;
			this.existenceTime = 0f;
			this.fishInfo = _fishInfo;
			this.fishType = fishType;
			this.fishIndex = fishIndex;
			this.belongType = this.fishInfo.belongType;
			this.contactFishType = (int)this.fishInfo.contactFishType;
			this.rate = this.fishInfo.rate;
			this.limit = this.fishInfo.limit;
			this.fishName = this.fishInfo.name;
			this.fishOrder = FishMgr.Get().GetFishOrder((FishType)fishType);
			// Every armature takes the shared type order and loops the idle clip ("daiji", -1
			// plays forever).
			for (int i = 0; i < this.armatureComponets.Length; i++)
			{
				this.armatureComponets[i].sortingOrder = this.fishOrder;
				this.PlayAni(this.armatureComponets[i].animation, "daiji", -1);
			}
			for (int j = 0; j < this.spriteRenderers.Length; j++)
			{
				if (this.spriteRenderers[j].name.Contains("circle"))
				{
					// Sprites whose name contains "circle" are drawn one order below the body so
					// they appear behind it. The lock marker goes one order above.
					this.spriteRenderers[j].sortingOrder = this.fishOrder - 1;
				}
				else
				{
					this.spriteRenderers[j].sortingOrder = this.fishOrder;
				}
			}
			for (int k = 0; k < this.meshRenders.Length; k++)
			{
				this.meshRenders[k].material.color = Color.white;
			}
			if (this.skinnedMesh != null)
			{
				this.skinnedMesh.material.color = Color.white;
			}
			// Type 140 caches five joints along the body chain. Transform.Find throws through
			// .gameObject if the hierarchy is renamed, and SetSuoDing uses join1 for this type.
			if (this.fishType == 140)
			{
				this.join1 = base.transform.Find("SLCX_Long_joint1").gameObject;
				this.join4 = base.transform.Find("SLCX_Long_joint1/joint2/joint3/joint4").gameObject;
				this.join7 = base.transform.Find("SLCX_Long_joint1/joint2/joint3/joint4/joint5/joint6/joint7").gameObject;
				this.join11 = base.transform.Find("SLCX_Long_joint1/joint2/joint3/joint4/joint5/joint6/joint7/joint8/joint9/joint10/joint11").gameObject;
				this.join17 = base.transform.Find("SLCX_Long_joint1/joint2/joint3/joint4/joint5/joint6/joint7/joint8/joint9/joint10/joint11/joint12/joint13/joint14/joint15/joint16/joint17").gameObject;
			}
			this.SetCollide(true);
			this.SetSuoDing();
			if (this.belongType == 11 && NetObjMgr.Instance.GetDesk().GetInt("Type") == 0)
			{
				QiPaoMgr.Get().SpawnQiPao(this, "打中我就可以使用炮台技能哦！", this.fishOrder);
			}
			// When the desk Type is 8, the ticket hint bubbles are skipped. The skill-hint bubble
			// above is not.
			if (NetObjMgr.Instance.GetDesk().GetInt("Type") == 8)
			{
				return;
			}
			if (this.fishType == 21 || this.fishType == 22 || this.fishType == 23 || this.fishType == 24 || this.fishType == 80 || this.fishType == 107 || this.fishType == 108 || this.fishType == 109 || this.fishType == 120)
			{
				// Type 80 gets a ticket message that promises a reward for certain. The other
				// listed types get one that promises only a chance.
				string msg = (this.fishType == 80) ? "打中我就会获得奖券哦！" : "打中我就有机会获得奖券哦！";
				QiPaoMgr.Get().SpawnQiPao(this, msg, this.fishOrder);
			}
		}

		private void PlayAni(DragonBones.Animation ani, string name, int times = -1)
		{
			ani.Play(name, times);
		}

		public override void Die()
		{
			this.isDying = true;
			this.SetCollide(false);
			if (this.fishMovement != null)
			{
				this.fishMovement.SetSpeed(0f);
				// Clearing the manipulated object stops the movement rotation from turning the
				// body while the die clip plays.
				this.fishMovement.rotate.ObjectToManipulate = null;
			}
			for (int i = 0; i < this.armatureComponets.Length; i++)
			{
				this.PlayAni(this.armatureComponets[i].animation, "die", 1);
			}
			base.StartCoroutine(this.SetDead());
		}

		public override void TakeDamage(bool isMine)
		{
			this.damageStart = true;
			// last and damageStart record when the hit happened, so the red tint can be cleared
			// later through ResetFishColor.
			this.last = DateTime.Now;
			for (int i = 0; i < this.meshRenders.Length; i++)
			{
				this.meshRenders[i].material.color = new Color(0.80784315f, 0.34901962f, 0.34901962f);
			}
			if (this.skinnedMesh != null)
			{
				this.skinnedMesh.material.color = new Color(0.80784315f, 0.34901962f, 0.34901962f);
			}
			if (isMine)
			{
				MB_Singleton<GlobalCSharpCallLua>.Get().PlayHitFishAudio(this.belongType);
			}
			MB_Singleton<GlobalCSharpCallLua>.Get().PlayCatchFishAudio(this.belongType);
		}

		public override void ResetFishColor()
		{
			for (int i = 0; i < this.meshRenders.Length; i++)
			{
				// A near-zero duration makes the colour reset effectively immediate while still
				// going through the tween.
				this.meshRenders[i].material.DOColor(Color.white, 0.001f);
			}
			if (this.skinnedMesh != null)
			{
				this.skinnedMesh.material.DOColor(Color.white, 0.001f);
			}
			this.damageStart = false;
		}

		public override void SetSuoDing()
		{
			if (NetObjMgr.Instance.GetMainRole() == null)
			{
				return;
			}
			if (this.suodingObj == null)
			{
				// The marker is built once and reused across SetInfo calls, so it is only
				// re-parented and re-scaled here.
				this.suodingObj = UnityEngine.Object.Instantiate<GameObject>(Context.Game.Loader.LoadAsset<GameObject>("Assets/Art/Effect/Particles/VFX_DaoJu_SuoDing.prefab", false));
			}
			this.suodingObj.transform.localScale = Vector3.one;
			this.suodingObj.transform.localPosition = Vector3.zero;
			if (this.fishType == 140)
			{
				this.suodingObj.transform.SetParent(this.join1.transform, false);
				this.suodingObj.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
			else
			{
				this.suodingObj.transform.SetParent(base.transform, false);
			}
			this.suodingObj.transform.GetComponent<Renderer>().sortingOrder = this.fishOrder + 1;
			// The marker is shown only while the main role's LockEnd is positive, no target is
			// locked yet, and rate is at least 60.
			if (NetObjMgr.Instance.GetMainRole().GetLong("LockEnd") > 0L && GunMgr.Get().lockFish == null && this.rate >= 60)
			{
				this.suodingObj.SetActive(true);
				return;
			}
			this.suodingObj.SetActive(false);
		}

		public GameObject LeilongSuoDingParent()
		{
			// The joints are tried from head to tail, and the first one inside the screen limits
			// is returned. If none is inside, join1 is the fallback, and it can be null for types
			// other than 140.
			if (this.join1 && (Mathf.Abs(this.join1.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(this.join1.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return this.join1;
			}
			if (this.join4 && (Mathf.Abs(this.join4.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(this.join4.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return this.join4;
			}
			if (this.join7 && (Mathf.Abs(this.join7.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(this.join7.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return this.join7;
			}
			if (this.join11 && (Mathf.Abs(this.join11.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(this.join11.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return this.join11;
			}
			if (this.join17 && (Mathf.Abs(this.join17.transform.position.x) < ResolutionMgr.Get().limitX && Mathf.Abs(this.join17.transform.position.y) < ResolutionMgr.Get().limitY * ResolutionMgr.Get().adaptionScaleY))
			{
				return this.join17;
			}
			return this.join1;
		}

		private UnityArmatureComponent[] armatureComponets;

		private MeshRenderer[] meshRenders;

		private SkinnedMeshRenderer skinnedMesh;

		private Animator ani;

		private AnimatorStateInfo info;

		private float existenceTime;

		private GameObject join1;

		private GameObject join4;

		private GameObject join7;

		private GameObject join11;

		private GameObject join17;
	}
}
