using System.Collections;
using UnityEngine;

namespace NorvaBex.GameClient.Fish
{
    /// <summary>
    /// One bomb of the rabbit cannon (爆破兔), spawned by EffectMgr at a screen-centre offset. The
    /// local player's bomb hits every fish within its radius and reports them; it goes back to the
    /// effect pool when the blast is over.
    /// </summary>
    public class RobbitBomb : MonoBehaviour
    {
        public float radius = 2f;
        public float lifeTime = 1.5f;

        public void StartAni(bool mine, string json)
        {
            Animator ani = GetComponentInChildren<Animator>();
            if (ani != null)
            {
                ani.Play("boom");
            }
            if (mine)
            {
                FishMgr.Get().CircleCollider(json, radius);
            }
            StartCoroutine(Hide());
        }

        IEnumerator Hide()
        {
            yield return new WaitForSeconds(lifeTime);
            EffectMgr.Get().DespawnEffect(transform);
        }
    }
}
