/*
 * Places a pooled effect and hands it back to EffectMgr two seconds later; OnDespawned cancels
 * that pending call so an early despawn doesn't trigger it afterwards.
 */
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
	/// <summary>
	/// 每个效果基类
	/// </summary>
	public class Effect : MonoBehaviour
	{

        public void SetInfo(Vector3 pos)
        {
            transform.position = pos;
            Invoke("HideEffect", 2f);
        }

        void HideEffect()
        {
            MB_Singleton<EffectMgr>.Get().DespawnEffect(transform);
        }


        void OnDespawned()
        {
            CancelInvoke("HideEffect");
        }
	}
}
