/*
 * Opens a clicked link's text as a URL, listening only while enabled.
 */
using UnityEngine;

public class testHref : MonoBehaviour
{
    public LinkImageText textPic;

    void Awake()
    {
        // Awake runs before OnEnable, so the field is set before subscribing.
        textPic = GetComponent<LinkImageText>();
    }

    void OnEnable () 
    {
        textPic.onHrefClick.AddListener(OnHrefClick);
    }

    void OnDisable ()
    {
        textPic.onHrefClick.RemoveListener(OnHrefClick);
    }

    void OnHrefClick (string hrefName) 
    {
		Debug.Log("点击了 " + hrefName);
        Application.OpenURL(hrefName);
    }
}
