/*
 * Records and restores three transform snapshots for a UI element: start, target and end. The set
 * methods copy the current local position, rotation and scale into a snapshot, while the setTo
 * methods write a snapshot back onto the transform. show and hide jump straight to the target and
 * end snapshots with no tweening, so a snapshot must be recorded or filled in before it is
 * applied.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using XLua;
[LuaCallCSharp(GenFlag.No)]
public class UITween : MonoBehaviour
{

    /// <summary>
    /// Serializable so the snapshots can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class TransParams
    {
        public Vector3 LocalPosition;
        public Vector3 LocalRotation;
        public Vector3 LocalScale;
        public float alpha;
        public Color color;
    }

    public TransParams startParams;
    public TransParams targetParams;
    public TransParams endParams;
    public UITweenType tweenType;
    public Ease easeType = Ease.Linear;
    public float duration = 0.5f;
    public float delay = 0;
    public int customID = -1;

    /// <summary>
    /// 将位置设置到动画初始
    /// </summary>
    public void setStart()
    {
        transformToParams(startParams);
    }

    /// <summary>
    /// 将位置设置到动画终点
    /// </summary>
    public void setTarget()
    {
        transformToParams(targetParams);
    }

    /// <summary>
    /// 将位置设置到 动画自动消失的时候 最后的位置
    /// </summary>
    public void setEnd()
    {
        transformToParams(endParams);
    }

    /// <summary>
    /// 将位置设置到动画初始
    /// </summary>
    public void setToStart()
    {
        paramsToTransform(startParams);
    }

    /// <summary>
    /// 将位置设置到动画终点
    /// </summary>
    public void setToTarget()
    {
        paramsToTransform(targetParams);
    }


    /// <summary>
    /// 将位置设置到 动画自动消失的时候 最后的位置
    /// </summary>
    public void setToEnd()
    {
        paramsToTransform(endParams);
    }
    public void show()
    {
        setToTarget();
    }

    public void hide()
    {
      setToEnd();
    }

    /// <summary>
    /// Only position, rotation and scale are copied; the snapshot's alpha and color keep their
    /// values.
    /// </summary>
    private void transformToParams(TransParams param)
    {
        param.LocalPosition = this.transform.localPosition;
        param.LocalRotation = this.transform.eulerAngles;
        param.LocalScale = this.transform.localScale;
    }
    private void paramsToTransform(TransParams param)
    {
        // Applies at once; rotation is written through eulerAngles, matching how it was read.
        this.transform.localPosition = param.LocalPosition;
        this.transform.eulerAngles = param.LocalRotation;
        this.transform.localScale = param.LocalScale;
    }
}
