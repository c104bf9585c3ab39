/*
 * Places a UI effect from either a world point or a screen point, and destroys its object four
 * seconds after Start.
 */
using UnityEngine;
using DG.Tweening;
using NorvaBex;

public class SkillEffect : MonoBehaviour {
    RectTransform rt;
    void Awake() { rt = transform.GetComponent <RectTransform>(); }
    void Start () {
        Invoke("DelayDestroy", 4);
    }
    public void SetPos(Vector3 pos)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(pos);
        rt.anchoredPosition = new Vector2(p.x, p.y);
    }

    public void SetUIPos(Vector3 pos)
    {
        // The ratio of canvas height to screen height converts screen pixels into canvas units.
        float rate = ResolutionMgr.Get().canvasHeight / Screen.height;
        pos.x = pos.x * rate;
        pos.y = pos.y * rate;
        rt.anchoredPosition = new Vector2(pos.x, pos.y);
    }

    void DelayDestroy()
    {
        Destroy(gameObject);
    }
}
