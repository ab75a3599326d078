/*
 * Makes a UI element pulse: its scale grows each frame past a maximum, holds there one second,
 * shrinks below a minimum, then grows again. bSpeed picks rates and limits, and setting
 * isDataChanged makes LateUpdate rebuild them from the current scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBlink : MonoBehaviour
{
    public bool isActive = true;
    public int bSpeed;
    public bool isDataChanged;

    bool isBigger = true;
    bool isTimerOn = false;

    RectTransform rt;

    Vector3 oSize;
    Vector3 vSize;

    float rate1;
    float rate2;
    float maxSize;
    float minSize;
    float timer;

    void Start ()
    {
        rt = this.transform.GetComponent<RectTransform>();
        SetBaseData();
    }

    void SetBaseData()
    {
        // Limits are relative to the scale at call time; profile 0 pulses between 97% and 103%,
        // profile 1 between 90% and 120%.
        oSize = vSize = rt.localScale;
        if (bSpeed == 0)
        {
            rate1 = 1.005f;
            rate2 = 0.996f;
            maxSize = vSize.x * 1.03f;
            minSize = vSize.x * 0.97f;
        }
        else if (bSpeed == 1)
        {
            rate1 = 1.010f;
            rate2 = 0.990f;
            maxSize = vSize.x * 1.20f;
            minSize = vSize.x * 0.90f;
        }
    }
	
	void Update ()
    {
        // Pulses only while active and left of x 1200; otherwise the scale is set to one.
        if (isActive && rt.anchoredPosition.x < 1200.0f)
        {
            if (vSize.x > maxSize)
            {
                if (!isTimerOn)
                {
                    isTimerOn = true;
                    timer = Time.time;
                }
                if (Time.time - timer > 1.0f)
                    isBigger = false;
            }
            else if (vSize.x < minSize)
            {
                isBigger = true;
                isTimerOn = false;
            }

            if (isBigger)
            {
                // A running timer blocks growth, which gives the one-second hold at the top.
                if (!isTimerOn)
                    vSize *= rate1;
            }
            else
                vSize *= rate2;

            rt.localScale = vSize;
        }
        else
        {
            if (rt.localScale.x != oSize.x)
                rt.localScale = Vector3.one;
        }
	}

    void LateUpdate()
    {
        if (isDataChanged)
        {
            isDataChanged = false;
            SetBaseData();
        }
    }
}
