/*
 * Flies a UI bird across the screen, stops it once per pass over a blinking sparkle, then drops a
 * gift box. Update moves the bird and turns it around at either edge. LateUpdate runs later in the
 * same frame: it detects the stop window, times the two-second hover and applies the bobbing. Both
 * halt while isOut is true, which this class sets at each edge but never clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BirdFly : MonoBehaviour
{
    public bool isBoxReleased = true;
    public bool isGoingLeft = true;
    public bool isOut;
    public float fSpeed = 200;
    public float wingSpeed = 240;

    /// <summary>
    /// Parking spots after each edge; their y is overwritten by the bobbing once flight resumes.
    /// </summary>
    Vector3 lPos = new Vector3(-1000, 1040, 0);
    Vector3 rPos = new Vector3(1000, 1050, 0);

    RectTransform bird;
    RectTransform lWing;
    RectTransform rWing;
    RectTransform giftBox;

    bool isCenter = false;
    float sTimer;
    float baseY;
    float amplitude;
    float bSpeed;
    float blinkTimer;

    /// <summary>
    /// Stop window in x: (-23, -13) heading left, (13, 23) heading right.
    /// </summary>
    float bPosX1;
    float bPosX2;
    float speed;

    public static Vector3 BlPos = new Vector3(-998, 828, 0);
    public static Vector3 BrPos = new Vector3(998, 828, 0);

    Vector3 pos;
    Vector3 gPos;
    Vector3 posT;

    Image sparkle;
    Image sparkle2;

    void Start ()
    {
        bird = GameObject.Find("RedBird").GetComponent<RectTransform>();
        lWing = bird.FindChild("lWing").GetComponent<RectTransform>();
        rWing = bird.FindChild("rWing").GetComponent<RectTransform>();
        giftBox = GameObject.Find("Gift_box").GetComponent<RectTransform>();

        baseY = bird.anchoredPosition3D.y;
        amplitude = 3.0f;
        bSpeed = Random.Range(4.0f, 6.0f);

        sparkle = GameObject.Find("whiteSparkle").GetComponent<Image>();
        sparkle2 = sparkle.transform.FindChild("sparkle2").GetComponent<Image>();

        bPosX1 = -23;
        bPosX2 = -13;

        // E.g. a 1280-pixel-high screen gives 1280 * 220 / 2560 = 110 units per second; speed
        // keeps this for restarting after the hover.
        fSpeed = Screen.height * 220f/2560;
        speed = fSpeed;
    }

    void Update ()
    {
        if (isGoingLeft)
        {
            // Past the left edge: mirror the bird so it faces right, park it, stop it, and move
            // the window to the right side.
            if (bird.anchoredPosition.x < -1000)
            {
                isGoingLeft = false;
                bird.localRotation = Quaternion.Euler(0, 180, 0);
                bird.anchoredPosition = lPos;
                lWing.rotation = Quaternion.Euler(0, 0, 0);
                rWing.rotation = Quaternion.Euler(0, 0, 0);
                fSpeed = 0;
                isOut = true;
                bPosX1 = 13;
                bPosX2 = 23;
            }
        }
        else
        {
            if (bird.anchoredPosition.x > 1000)
            {
                isGoingLeft = true;
                bird.localRotation = Quaternion.Euler(0, 0, 0);
                bird.anchoredPosition = rPos;
                fSpeed = 0;
                isOut = true;
                lWing.rotation = Quaternion.Euler(0, 0, 0);
                rWing.rotation = Quaternion.Euler(0, 0, 0);
                bPosX1 = -23;
                bPosX2 = -13;
            }
        }

        // Translate is in local space, so after the y flip the same left vector moves the bird
        // right.
        if (!isOut)
            bird.Translate(Vector3.left * fSpeed * Time.deltaTime);
    }

    void LateUpdate()
    {
        if (!isOut)
        {
            if (isCenter)
            {
                // After two seconds the box keeps its world position under canvas2, the sparkle is
                // sent off screen and the box falls.
                if (Time.time - sTimer > 2.0f)
                {
                    isCenter = false;
                    giftBox.SetParent(MainGame.canvas2, true);
                    sparkle.GetComponent<RectTransform>().anchoredPosition = rPos;
                    StartCoroutine(GiftBoxFalls());

                    MainGame.isGiftBoxOpen = false;
                    fSpeed = speed;
                    // Empties the centre window until the bird turns, so it stops once a pass.
                    bPosX2 = bPosX1;
                }
                else if (Time.time - blinkTimer > 0.2f)
                {
                    // blinkTimer starts at zero, so the first hover frame toggles the sparkle, and
                    // it toggles again every 0.2 seconds.
                    blinkTimer = Time.time;
                    sparkle.enabled = !sparkle.enabled;
                    sparkle2.enabled = !sparkle2.enabled;
                }
            }
            else
            {
                if (bird.anchoredPosition.x > bPosX1 && bird.anchoredPosition.x < bPosX2)
                {
                    sTimer = Time.time;
                    isCenter = true;
                    fSpeed = 0;
                    gPos = bird.anchoredPosition;
                    // Sparkle goes 17 units ahead of the bird and 110 below it.
                    if (isGoingLeft)
                        gPos.x += 17;
                    else
                        gPos.x -= 17;
                    gPos.y -= 110;
                    sparkle.GetComponent<RectTransform>().anchoredPosition = gPos;
                }
            }

            if (!isCenter)
            {
                posT = bird.anchoredPosition;
                // Bob of 3 units at a random 4 to 6 radians per second.
                posT.y = baseY + amplitude * Mathf.Sin(bSpeed * Time.time);
                bird.anchoredPosition = posT;
            }
        }
    }

    IEnumerator GiftBoxFalls()
    {
        giftBox.SetSiblingIndex(2);
        // Speed grows 2% per frame, so the fall accelerates faster at higher frame rates.
        float speed = Screen.height * 400f/2560;
        while (true)
        {
            yield return null;
            if (giftBox.anchoredPosition.y < 30)
                break;
            giftBox.Translate(Vector3.down * speed * Time.deltaTime, Space.World);
            speed *= 1.02f;
        }

        giftBox.rotation = Quaternion.Euler(0, 0, 0);
        Vector3 pos = giftBox.anchoredPosition;
        pos.y = 0;
        giftBox.anchoredPosition = pos;
    }
}
