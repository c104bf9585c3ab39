/*
 * Drives the loading screen's slider, message text and splash image. Progress is moved in one of
 * two ways. SetProgress sets a target that Update fills toward at one full bar per second and
 * fires the saved callback when the bar reaches 1. StartProgress runs a coroutine that adds a
 * fixed step until a value is reached. A static instance set in Awake lets other code reach the
 * panel through Get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class CommonLoadingPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Get returns null before the panel has woken.
    /// </summary>
    private static CommonLoadingPanel instance;

    [SerializeField]
    private Text _textContent;
    [SerializeField]
    private Slider _slider;
    
    public float _fillSpeed = 0.15F;
    
    /// <summary>
    /// Target that Update fills toward. It only increases between resets and is capped at 1.
    /// </summary>
    private float tempProcess;
    private bool showFlag;
    private float completeDelay = 0.1F;
    private Action _onComplete;
    public GameObject splash;

    DG.Tweening.Tweener _tweener;

    void Awake()
    {
        instance = this;
        // The built-in splash is shown only when the SDK does not provide its own.
        splash.SetActive(!SDKManager.Instance().GAME_HAS_SDK_SPLASH);
    }


    void Start()
    {
    }

    public static CommonLoadingPanel Get()
    {
        return instance;
    }

    void ShiPei()
    {
        // Only a screen width of exactly 2160 triggers the vertical scaling.
        if (Screen.width == 2160)
        {
            transform.localScale = new Vector3(1f, 0.9f, 1f);
        }
    }

    public void ResetProssValue()
    {
        // Reactivates the panel as well as zeroing it, so it can follow a Hide.
        gameObject.SetActive(true);
        showFlag = true;
        _slider.value = 0.0F;
        tempProcess = 0.0F;
    }

    public bool ProssOver()
    {
        tempProcess = 0.0F;
        showFlag = false;
        // Reports whether the bar is full after stopping Update's filling and clearing the target.
        return _slider.value == 1;
    }

    public void SetProgress(float value, Action onComplete = null)
    {
        // Targets at or below the current one are ignored, and so is their callback. For example,
        // after SetProgress(0.65), a call of SetProgress(0.45) changes nothing.
        if (tempProcess >= value)
        {
            return;
        }
        
        // Only the latest callback is kept, and Update calls it once the bar reaches 1.
        _onComplete = onComplete;
        tempProcess = value;

        tempProcess = tempProcess > 1 ? 1 : tempProcess;
        showFlag = true;
    }

    public void SetProgressChangeRoom(float value, Action onComplete = null)
    {
        StartProgress(value,1f, onComplete);
    }

    IEnumerator IE_DelayComplete(Action onComplete)
    {
        yield return new WaitForSeconds(completeDelay);
        if (onComplete != null)
            onComplete();
    }

    public void ShowMsg(string msg)
    {
        _textContent.text = msg;
    }



    public void ShowSplash(bool bl)
    {
        if (SDKManager.Instance().GAME_HAS_SDK_SPLASH)
        {
            SDKManager.Instance().HideSplashView();
        }
        else if (splash != null)
        {
            splash.SetActive(bl);
        }

        // Hiding destroys the splash object for good and nulls the field, so later calls only
        // reach the SDK branch or the null check.
        if (!bl)
        {
            DestroyImmediate(splash,true);
            splash = null;
        }
    }

    public void StartProgress(float value, float time, Action onComplete = null)
    {
        // Coroutines cannot start on an inactive object, so the call is skipped while the panel is
        // hidden.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Progressing(value, time, onComplete));
        }
    }

    IEnumerator Progressing(float value, float time, Action onComplete = null)
    {
        // The step is computed once from the first frame's deltaTime. For example, value 1, time 1
        // and deltaTime 0.02 give a step of 0.02, so about 50 iterations.
        float step = value / time * Time.deltaTime;
        while (_slider.value < value)
        {
            _slider.value += step;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        if (onComplete != null)
            onComplete();
    }

    void OnDisable()
    {
        // Disabling ends any running Progressing and empties the bar, so it starts from zero when
        // shown again.
        StopAllCoroutines();
        _slider.value = 0.0f;
    }

    void Update()
    {
        if (showFlag)
        {
            if (_slider.value < tempProcess)
            {
                // Adds deltaTime each frame and clamps at the target. At 60 fps, going from 0.25
                // to 0.45 takes about 12 frames.
                _slider.value += Time.deltaTime;
                _slider.value = _slider.value > tempProcess ? tempProcess : _slider.value;
            }

            // The callback fires only when the bar reaches exactly 1. Clearing showFlag stops it
            // from firing again on later frames.
            if (_slider.value == 1f)
            {
                _slider.value = 1f;
                if (_onComplete != null)
                {
                    _onComplete();
                }
                showFlag = false;
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
