/*
 * Shows one shared modal alert dialog from static calls, built on first use from the dialog node
 * under CanvasTopRoot's top layer. Every Show variant follows the same steps: call Show to
 * activate the dialog and turn on the background blur, fill in the message, enable only the
 * buttons that mode needs, and add click handlers. Each handler runs the caller's callback and
 * then Hide. Hide removes all listeners, so the next call starts with empty buttons. updateBtnInfo
 * rewrites the sure button's label as a countdown from the text saved in ui.sureText.
 */
using System;
using NorvaBex;
using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using NorvaBex.GameClient.Network;
using Object = UnityEngine.Object;

public static class AlertDialog
{
    /// <summary>
    /// The dialog's transform, found lazily by Init. While it is null nothing has been built, so
    /// every entry point checks it or calls Show first.
    /// </summary>
    private static RectTransform inst;
    private static AlertUI ui;

    /// <summary>
    /// Caches the dialog's buttons and labels by child path. The paths, including "Bg/btnComfirm",
    /// must match the hierarchy, because a missing node makes Find return null and GetComponent
    /// then throws.
    /// </summary>
    class AlertUI
    {
        public Button btnSure;
        public Button btnCancel;
        public Button btnConfirm;
        public Text textInfo;
        public Text textBtnSure;
        public Text textBtnCancel;
        public Text textBtnConfirm;
        /// <summary>
        /// Base label for the sure button, kept so updateBtnInfo can rebuild the countdown text on
        /// every call.
        /// </summary>
        public string sureText;

        public AlertUI(RectTransform inst)
        {
            btnSure = inst.Find("Bg/btnSure").GetComponent<Button>();
            btnCancel = inst.Find("Bg/btnCancel").GetComponent<Button>();
            btnConfirm = inst.Find("Bg/btnComfirm").GetComponent<Button>();
            textInfo = inst.Find("Bg/InfoText").GetComponent<Text>();
            textBtnSure = inst.Find("Bg/btnSure/Text").GetComponent<Text>();
            textBtnCancel = inst.Find("Bg/btnCancel/Text").GetComponent<Text>();
            textBtnConfirm = inst.Find("Bg/btnComfirm/Text").GetComponent<Text>();
        }
    }

    static void Init()
    {
        // Needs CanvasTopRoot to have registered itself in Awake, and needs the dialog to sit at
        // AlertRoot/AlertDialog under its TopUIRoot.
        inst = (RectTransform)MB_Singleton<CanvasTopRoot>.Get().TopUIRoot.rectTransform.Find("AlertRoot/AlertDialog");
        ui = new AlertUI(inst);
    }

    public static void ShowConfirm(string content, Action onConfirm = null)
    {
        Show();

        ui.textInfo.text = content;
        ui.btnCancel.gameObject.SetActive(false);
        ui.btnSure.gameObject.SetActive(false);
        ui.btnConfirm.gameObject.SetActive(true);
        ui.textBtnConfirm.text = "确定";

        // Listeners are removed only in Hide, which is why the handler ends with Hide.
        ui.btnConfirm.onClick.AddListener(() => {
            if (onConfirm != null)
                onConfirm();
            Hide();
        });
    }

    public static void ShowCommonQuestion(string content, Action<bool> onQuestion)
    {
        Show();

        ui.textInfo.text = content;
        ui.btnCancel.gameObject.SetActive(true);
        ui.btnSure.gameObject.SetActive(true);
        ui.btnConfirm.gameObject.SetActive(false);
        
        ui.textBtnSure.text = "确定";
        ui.textBtnCancel.text = "取消";
        
        // The callback receives true from the sure button and false from the cancel button, and
        // the dialog closes either way.
        ui.btnSure.onClick.AddListener(() => {
            if (onQuestion != null)
                onQuestion(true);
            Hide();
        });

        ui.btnCancel.onClick.AddListener(() => {
            if (onQuestion != null)
                onQuestion(false);
            Hide();
        });
    }

    //带确认按键倒计时
    public static void ShowQuestionTimeOut(string content, string sureText, string cancleText, Action<bool> onQuestion, int timeOut = 0)
    {
        // Init must run before the reparenting below, because inst is used before Show is reached.
        if (inst == null)
            Init();
        // Puts the dialog back under AlertRoot whenever that node exists, before it is shown.
        if (MB_Singleton<CanvasTopRoot>.Get().TopUIRoot.rectTransform.Find("AlertRoot") != null)
        {
            inst.parent = MB_Singleton<CanvasTopRoot>.Get().TopUIRoot.rectTransform.Find("AlertRoot");
        }
        Show();

        ui.textInfo.text = content;
        ui.btnCancel.gameObject.SetActive(true);
        ui.btnSure.gameObject.SetActive(true);
        ui.btnConfirm.gameObject.SetActive(false);

        ui.sureText = sureText;
        // The timeout is the starting count. With 0 the button stays enabled and shows the plain
        // label. With 5 the label becomes sureText plus "（5S）" and interactable is not changed.
        updateBtnInfo(true,timeOut);
        ui.textBtnCancel.text = cancleText;

        ui.btnSure.onClick.AddListener(() => {
            if (onQuestion != null)
                onQuestion(true);
            Hide();
        });

        ui.btnCancel.onClick.AddListener(() => {
            if (onQuestion != null)
                onQuestion(false);
            Hide();
        });
    }



    public static void updateBtnInfo(bool falg, int curTime)
    {
        // Does nothing until the dialog is built and visible, so calls made while it is hidden
        // leave the labels alone.
        if (ui == null || !inst.gameObject.activeInHierarchy)
        {
            return;
        }

        // At a count of zero or below, the sure button's enabled state is set to falg and its
        // plain label is restored.
        if (curTime <= 0)
        {
            ui.btnSure.interactable = falg;
            ui.textBtnSure.text = ui.sureText;
            return;
        }

        ui.textBtnSure.text = ui.sureText + "（" + curTime + "S）";

    }

    public static void Show()
    {
        if (inst == null)
            Init();
        inst.gameObject.SetActive(true);
        // Turns on the blur on the CanvasGSRoot canvas. Hide turns it off again.
        MB_Singleton<CanvasGSRoot>.Get().gaussianBlur.enabled = true;        
    }

    public static void Hide()
    {
        // Because of this Init, Hide can run before any Show, as StartScene.Init does at startup.
        if (inst == null)
            Init();
        inst.gameObject.SetActive(false);
        MB_Singleton<CanvasGSRoot>.Get().gaussianBlur.enabled = false;
        // Clears every button's handlers so callbacks from this opening cannot fire on a later
        // one, and re-enables the sure button in case a countdown had changed it.
        ui.btnSure.onClick.RemoveAllListeners();
        ui.btnCancel.onClick.RemoveAllListeners();
        ui.btnConfirm.onClick.RemoveAllListeners();
        ui.btnSure.interactable = true;
        MB_Singleton<NetManager>.Get().StopReconnectCount();
    }
}
