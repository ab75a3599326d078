using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 하트 깜박이기.
/// </summary>
public class HeartBlink : MonoBehaviour
{
    private Image img;
    private float timer;

    // Use this for initialization
    void Start()
    {
        img = GetComponent<Image>();
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - timer > 0.3f)
        {
            timer = Time.time;
            // Toggles every 0.3 seconds, so one full blink takes about 0.6 seconds.
            img.enabled = !img.enabled;
        }
    }
}
