/*
 * Shows a contact panel that is hidden at start. Each time it is opened it reloads its text from a
 * file under the app's resource URL, and its close button hides it again.
 */
using System;
using NorvaBex;
using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.UI;

public class ContactCustomerPanel : MonoBehaviour
{
    private static ContactCustomerPanel instance;
    private Button closeBtn;
    private Text kfTxt;

    void Awake()
    {
        instance = this;
        // Deactivating here means OnEnable first runs when the panel is opened, after kfTxt has
        // been cached below.
        gameObject.SetActive(false);
        kfTxt = transform.Find("BG/Content/Text").GetComponent<Text>();
        closeBtn = transform.Find("BG/Closebutton").GetComponent<Button>();
        closeBtn.onClick.AddListener(OnClickClose);
    }

    public static ContactCustomerPanel Get()
    {
        return instance;
    }

    void OnEnable()
    {
        // Appending the current tick count makes each opening request a different URL, so an
        // earlier cached copy is not reused.
        kfTxt.text = SuperUtils.GetKeFuMessage(MB_Singleton<App>.Get().resUrl + "contact/contact.txt?" +
                                               System.DateTime.Now.Ticks);
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
