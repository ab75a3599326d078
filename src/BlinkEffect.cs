/*
 * Every 0.1 seconds gives this Image a random colour: red and blue full, green between 180 and 254
 * of 255, and alpha between 190 and 254.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkEffect : MonoBehaviour
{
    RectTransform rt;
    Image img;

    float timer;

	// Use this for initialization
	void Start ()
    {
        rt = this.GetComponent<RectTransform>();
        img = rt.GetComponent<Image>();

        timer = Time.time;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.time - timer > 0.1f)
        {
            timer = Time.time;
            img.color = new Color(255.0f/255, Random.Range(180, 255) / 255.0f, 255.0f/255, Random.Range(190, 255) / 255.0f);
        }
    }
}
