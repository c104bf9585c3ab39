/*
 * Hides its own object when the Spine graphic completes a track entry whose string form is
 * "appear"; Awake registers the handler once.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class SkillSpineItem : MonoBehaviour {

	void Awake()
    {
        transform.GetComponent<SkeletonGraphic>().AnimationState.SetCompleteEvent(SpineAniComple);
    }

    private void SpineAniComple(TrackEntry trackEntry)
    {
        if (trackEntry.ToString() == "appear")
        {
            Utilss.SetActive(transform, false);
        }
    }
}
