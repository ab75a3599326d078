/*
 * Waves an elf's hand now and then and throws a flower with each wave. Update times the waves from
 * the shared timer and starts ShakeHand, which swings the hand one way, starts ThrowFlower, swings
 * back and restores the angle. ThrowFlower moves one of five pooled flowers along a short arc and
 * then drops it to a height chosen by where it is in x.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 요정 손 흔들기.
/// </summary>
public class ElfShakeHand : MonoBehaviour
{
    private RectTransform hand;
    private bool isLeft;
    private float timer, speed, sum, fSpeed, tInterval;
    private Vector3 direction1, direction2, v3;
    public int flowerCnt;
    private RectTransform[] flower = new RectTransform[5];
    private int fIdx, elfNo;

    // Use this for initialization
    void Start()
    {
        hand = GetComponent<RectTransform>();

        // 요정 번호.
        elfNo = int.Parse(hand.tag.Substring(6, 1));

        // elfNo is the digit at index 6 of the tag; even numbers are the left side, and the two
        // swing directions are mirrored between sides.
        if (elfNo % 2 == 0)
        {
            isLeft = true;
            direction1 = new Vector3(0f, 0f, -1f);
            direction2 = new Vector3(0f, 0f, 1f);
        }
        else
        {
            isLeft = false;
            direction1 = new Vector3(0f, 0f, 1f);
            direction2 = new Vector3(0f, 0f, -1f);
        }

        // flower[0] is a scene object named by the elf number; four clones join it under
        // MainGame.canvas2, making a pool of five.
        flower[0] = GameObject.Find("flower" + elfNo).GetComponent<RectTransform>();
        flower[1] = Instantiate(flower[0]);
        flower[1].SetParent(MainGame.canvas2, false);
        flower[2] = Instantiate(flower[0]);
        flower[2].SetParent(MainGame.canvas2, false);
        flower[3] = Instantiate(flower[0]);
        flower[3].SetParent(MainGame.canvas2, false);
        flower[4] = Instantiate(flower[0]);
        flower[4].SetParent(MainGame.canvas2, false);

        // Backdating the timer staggers the first wave: it comes after tInterval minus 2 × elfNo
        // seconds, e.g. 12 − 6 = 6 s for elfNo 3. Integer Range gives 10 to 15.
        timer = Time.time - elfNo * 2;
        speed = 1f;
        sum = 0f;
        tInterval = Random.Range(10, 16);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - timer > tInterval)
        {
            timer = Time.time;
            tInterval = Random.Range(20, 30);

            // Each throw adds one to flowerCnt, so after five no wave starts unless the public
            // field is lowered.
            if (flowerCnt < 5)
            {
                StartCoroutine(ShakeHand());
            }
        }
    }

    /// <summary>
    /// 손 흔들기.
    /// </summary>
    private IEnumerator ShakeHand()
    {
        // 현재 각도 기억.
        Vector3 oAngles = hand.rotation.eulerAngles;

        sum = 0f;
        while (true)
        {
            yield return null;

            if (sum > 49f)
            {
                break;
            }

            // The step grows with the time since this wave began, so every wave swings alike.
            hand.Rotate(direction1, speed * (Time.time - timer));
            sum += speed * (Time.time - timer);

            speed *= 1.01f;
        }

        // It runs as its own coroutine, so the flower flies while the hand swings back.
        StartCoroutine(ThrowFlower());

        // 손 흔들기.
        sum = 0f;
        // The return swing steps only every 0.2 s with speed reset to 1, so it moves in coarser,
        // slower steps than the first.
        speed = 1f;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);

            if (sum > 49f)
            {
                break;
            }

            hand.Rotate(direction2, speed * (Time.time - timer));
            sum += speed * (Time.time - timer);
        }

        // Restoring the saved angles cancels any mismatch between the two swings' totals.
        hand.rotation = Quaternion.Euler(oAngles.x, oAngles.y, oAngles.z);
    }
    
    /// <summary>
    /// 꽃던지기.
    /// </summary>
    private IEnumerator ThrowFlower()
    {
        flowerCnt++;

        // fIdx is advanced before use, so throws take slots 1, 2, 3, 4, 0 in turn.
        fIdx++;
        if (fIdx > 4)
        {
            fIdx = 0;
        }

        // 왜 i3D가 이상할까?
        Vector3 parentPos = hand.parent.GetComponent<RectTransform>().anchoredPosition;
        Vector3 handPos = hand.anchoredPosition;
        if (elfNo % 2 == 0)
        { 
            flower[fIdx].anchoredPosition = new Vector3(parentPos.x - handPos.x, parentPos.y + handPos.y, 0f);
        }
        else
        {
            flower[fIdx].anchoredPosition = new Vector3(parentPos.x + handPos.x, parentPos.y + handPos.y, 0f);
        }

        flower[fIdx].name += elfNo + "" + fIdx;
        
        flower[fIdx].SetAsFirstSibling(); // 팅커벨 뒤로.

        fSpeed = 120f;
        // This local shadows the sum field, so it leaves ShakeHand's return-swing total untouched.
        float sum = 0f;

        // 포물선 그리기.
        // 반지름 50  좌우로는 5씩.
        // theta를 0.1r씩 증가, 1.5r로 시작.
        float rEnd = 4.08407f;
        // theta runs 1.5 to 4.0 in 26 steps 0.02 s apart; each step moves x by 5·cos (minus for
        // left, plus for right) and y by 5·sin, roughly a 50-unit-radius arc that rises then
        // falls.
        for (float theta = 1.5f; theta < rEnd; theta += 0.1f)
        {
            yield return new WaitForSeconds(0.02f);

            // 중점 (50,0)
            float posX;
            if (isLeft)
            {
                posX = flower[fIdx].anchoredPosition.x - 5 * Mathf.Cos(theta);
            }
            else
            {
                posX = flower[fIdx].anchoredPosition.x + 5 * Mathf.Cos(theta);
            }
            float posY = flower[fIdx].anchoredPosition.y + 5 * Mathf.Sin(theta);
            flower[fIdx].anchoredPosition = new Vector3(posX, posY, 0f);
        }
        
        float dPosY = 0f;

        // 외곽.
        if (flower[fIdx].anchoredPosition.x > -720f && flower[fIdx].anchoredPosition.x < -270f || flower[fIdx].anchoredPosition.x > 270f && flower[fIdx].anchoredPosition.x < 720f)
        {
            // Bands by x: outer is |x| 270–720, middle 70–270, centre within 70; past 720 dPosY
            // stays 0.
            dPosY = Random.Range(-40, -320);
        }
        // 중간.
        else if (flower[fIdx].anchoredPosition.x >= -270f && flower[fIdx].anchoredPosition.x < -70f || flower[fIdx].anchoredPosition.x > 70f && flower[fIdx].anchoredPosition.x <= 270f)
        {
            dPosY = Random.Range(30, -20);
        }
        // 가운데.
        else if (flower[fIdx].anchoredPosition.x >= -70f && flower[fIdx].anchoredPosition.x <= 70f)
        {
            dPosY = Random.Range(40, 0);
        }

        // 꽃 크기.
        if (flower[fIdx].anchoredPosition.x > 270f || flower[fIdx].anchoredPosition.x < -270f)
        {
            // Outer flowers landing below −220 grow 20% and above −80 shrink 20%; the change stays
            // on the pooled object.
            if (dPosY < -220f)
            {
                flower[fIdx].localScale *= 1.2f;
            }

            if (dPosY > -80f)
            {
                flower[fIdx].localScale *= 0.8f;
            }
        }

        // The fall starts at 120 units/s and speeds up 3% a frame until the anchored y reaches
        // dPosY.
        while (true)
        {
            yield return null;

            if (flower[fIdx].anchoredPosition.y <= dPosY)
            {
                break;
            }

            // 아래로 내려가기.
            flower[fIdx].Translate(Vector3.down * fSpeed * Time.deltaTime);
            sum += fSpeed * Time.deltaTime;

            fSpeed *= 1.03f;
        }
    }
}
