/*
 * Animates the number shown on this object's Text, which Awake caches. InitView counts up from a
 * start value to an end value in equal steps, rounded up, over a total time. InitView1 flashes
 * random numbers one digit longer than the target until the time runs out, then shows the target.
 * Each coroutine waits one interval, updates the text and starts a fresh copy of itself to go on.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using NorvaBex.GameClient;

public class AutoNumber : MonoBehaviour
{


    private Text m_text;
    private float m_startNum;
    private int m_endNum;
    private float m_allTime;
    private float m_intvTime;
    private float m_timer;
    private float m_intvGold;

    private int minNum;
    private int maxNum;

    void Awake()
    {
        m_text = transform.GetComponent<Text>();
    }

    public void InitView(int startNum,int endNum,int allTime,float intvTime)
    {
        m_startNum = startNum;
        m_endNum = endNum;
        m_allTime = allTime;
        m_intvTime = intvTime;
        // The step is the span divided by the number of intervals. For example, start 0, end 1000,
        // allTime 2 and intvTime 0.1 give 20 intervals of 50 each. The divisor is a float, so the
        // division is done in float.
        m_intvGold = ((endNum - startNum) / (m_allTime / m_intvTime));
        m_text.text = startNum.ToString();
        StartCoroutine(updateTime());
    }

    public void InitView1(int endNum, int allTime, float intvTime)
    {
        m_timer = 0;
        m_endNum = endNum;
        m_allTime = allTime;
        m_intvTime = intvTime;

        int numLen = endNum.ToString().Length;
        // For endNum 4567 (4 digits), minNum is 10000 and maxNum is 99999. Next excludes its upper
        // bound, so the shown values run from 10000 to 99998.
        minNum =(int)(Math.Pow(10, numLen));
        maxNum = (int)(Math.Pow(10,numLen+1)-1);

        StartCoroutine(updateTime1());
    }

    public void InitViewZero()
    {
        m_text.text = "0";
    }

    IEnumerator updateTime()
    {
        yield return new WaitForSeconds(m_intvTime);
        // Rounding up after each add keeps the shown values whole. Once the sum passes m_endNum,
        // the exact end value is shown and no further copy is started.
        m_startNum = Mathf.Ceil(m_startNum + m_intvGold);
        if (m_startNum > m_endNum)
        {
            m_text.text = m_endNum.ToString();
            StopCoroutine(updateTime());
        }
        else
        {
            m_text.text = m_startNum.ToString();
            StartCoroutine(updateTime());
        }
    }

    IEnumerator updateTime1()
    {
        yield return new WaitForSeconds(m_intvTime);
        m_timer+= m_intvTime;

        if (m_timer >= m_allTime)
        {
            m_text.text = m_endNum.ToString();
            StopCoroutine(updateTime1());
        }
        else
        {
            int randNum = (new System.Random(Guid.NewGuid().GetHashCode())).Next(minNum, maxNum);
            m_text.text = randNum.ToString();
            StartCoroutine(updateTime1());
        }
    }

}
