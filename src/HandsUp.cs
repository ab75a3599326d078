/*
 * Drives an arm through states set from outside in the public status field: 0 holds it at its
 * start position, 1 lifts the shoulder and bobs it, 2 raises the hand, 3 lowers it after a pause.
 * Update starts one coroutine per state and guards against restarting it; the coroutines share the
 * rSum, uSum, rSpeed, uSpeed and vSize fields. armW is this transform with children armU and armL,
 * and all start positions are world positions taken in Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 손 올리기 (4스토리).
/// </summary>
public class HandsUp : MonoBehaviour
{
    public int status = 1; // 자리에 앉음, 어깨 올리기, 손 올리기, 손 내리기.
    private Transform armU, armL, armW;
    private bool isDone, isDownDone, isShoulderMoving, isLeft = true;
    private float uSpeed, rSpeed = 80f, rSum, uSum;
    private float amplitude, bSpeed, basePosY;
    private Vector3 vSize, posT, basePosW, basePosL, basePosU;
    
    // Use this for initialization
    void Start()
    {
        // Only the tag Larm marks the left arm; any other tag counts as right, which mirrors the
        // rotation directions.
        if (transform.CompareTag("Larm"))
        {
            isLeft = true;
        }
        else
        {
            isLeft = false;
        }

        armW = transform;
        armU = transform.FindChild("armU");
        armL = transform.FindChild("armL");
        basePosW = armW.position;
        basePosL = armL.position;
        basePosU = armU.position;
        amplitude = 0.03f;
        bSpeed = 10f;
    }

    // Update is called once per frame
    void Update()
    {
        if (status == 0)
        {
            armW.position = basePosW;
        }

        // 어깨 올리기.
        else if (status == 1)
        {
            // isShoulderMoving stops a new coroutine each frame; it is cleared when status leaves
            // 1, so returning to 1 lifts the shoulder again.
            if (!isShoulderMoving)
            {
                StartCoroutine(ShouldersUp());
            }
        }

        // 손 올리기.
        else if (status == 2)
        {
            // Status 2 and 3 each run their coroutine once, so the hand can go up and then down.
            if (!isDone)
            {
                isDone = true;
                StartCoroutine(HandUp());
            }
        }

        // 손 내리기.
        else if (status == 3)
        {
            if (!isDownDone)
            {
                isDownDone = true;
                StartCoroutine(HandDown());
            }
        }
    }

    /// <summary>
    /// 어깨 올리기.
    /// </summary>
    private IEnumerator ShouldersUp()
    {
        isShoulderMoving = true;

        Vector3 posU = armW.position;
        // Lifts the whole arm 0.07 units, then bobs it ±0.03 around that height with sin(10·t).
        posU.y += 0.07f;
        armW.position = posU;

        basePosY = posU.y;

        while (true)
        {
            yield return null;

            // 다시 원상 복귀면 끝.
            if (status != 1)
            {
                break;
            }

            posT = armW.position;
            posT.y = basePosY + amplitude * Mathf.Sin(bSpeed * Time.time);
            armW.position = posT;
        }

        // Resets to the Start position, not the lifted one.
        armW.position = basePosW;
        isShoulderMoving = false;
    }
    
    /// <summary>
    /// 팔 올리기.
    /// </summary>
    private IEnumerator HandUp()
    {
        // 초기화.
        rSum = 0f;
        // At 180°/s the 118° turn takes about 0.66 s, and at 0.7/s the 0.5-unit pull about 0.71 s;
        // the loop ends only when both are past their limits, so the last frame can overshoot.
        rSpeed = 180f;
        uSum = 0f;
        uSpeed = 0.7f;

        vSize = armU.localScale;
        float sSpeed = 0.97f;

        while (true)
        {
            yield return null;

            if (uSum > 0.5f && rSum > 118f)
            {
                break;
            }

            // 손 올리기.
            if (rSum < 118f) // 총 118도.
            {
                if (isLeft)
                {
                    armL.Rotate(Vector3.back * rSpeed * Time.deltaTime);
                }
                else
                {
                    armL.Rotate(Vector3.forward * rSpeed * Time.deltaTime);
                }
                rSum += rSpeed * Time.deltaTime;
            }

            // 손 위아래 흔들기.
            if (uSum < 0.5f)
            {
                // 팔 수축.
                armL.Translate(Vector3.up * uSpeed * Time.deltaTime);
                uSum += uSpeed * Time.deltaTime;

                // 팔뚝 늘리기.
                if (vSize.y > 0.3f)
                {
                    // The shrink factor itself drops 10% a frame (0.97, 0.873, 0.786 …), so the
                    // upper arm's y scale falls fast until it is 0.3 or less.
                    vSize.y *= sSpeed;
                    armU.localScale = vSize;
                    sSpeed *= 0.9f;
                }
            }
        }

        // Fixes the final y scale at 0.3 whatever value the loop stopped on.
        armU.localScale = new Vector3(1, 0.3f, 1);
    }

    /// <summary>
    /// 팔 내리기.
    /// </summary>
    private IEnumerator HandDown()
    {
        // 2초 기다리기.
        yield return new WaitForSeconds(2f);

        // 초기화.
        rSum = 0f;
        rSpeed = 180f;
        uSum = 0f;
        uSpeed = 0.7f;
        // Starts from the scale HandUp left, normally 0.3 on y.
        vSize = armU.localScale;
        while (true)
        {
            yield return null;

            if (uSum > 0.5f && rSum > 118f)
            {
                break;
            }

            // 손 내리기.
            if (rSum < 118f)
            {
                if (isLeft)
                {
                    armL.Rotate(Vector3.forward * rSpeed * Time.deltaTime);
                }
                else
                {
                    armL.Rotate(Vector3.back * rSpeed * Time.deltaTime);
                }

                rSum += rSpeed * Time.deltaTime;
            }

            // 손 위아래 흔들기.
            if (uSum < 0.5f)
            {
                // 팔 수축.
                armL.Translate(Vector3.down * uSpeed * Time.deltaTime);
                uSum += uSpeed * Time.deltaTime;

                // 팔뚝 늘리기.
                if (vSize.y < 1f)
                {
                    // From 0.3, growing 8% a frame passes 1 after 16 frames (0.3 × 1.08^16 ≈
                    // 1.03).
                    vSize.y *= 1.08f;
                    armU.localScale = vSize;
                }
            }
        }

        // All three parts return to their Start positions and armL's world rotation to zero,
        // clearing any overshoot from the rotate and translate steps.
        armU.localScale = Vector3.one;
        armW.position = basePosW;
        armU.position = basePosU;
        armL.position = basePosL; // 꼭 손을 먼저 내려야 왼쪽이 가운데로 간다.(오른쪽에서는 그 반대).

        armL.rotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
