using UnityEngine;

/// <summary>
/// 요정 무작위 좌우로 움직이기.
/// </summary>
public class ElfMoves : MonoBehaviour
{
    public bool isStart;

    private RectTransform elf;
    private bool isOnTheLeft = true;
    private Vector3 oPos, posS, posE, posT;
    private float startTime, journeyLength, distCovered, fracJourney;
    private float sLength, sum;
    private bool isDone = true;
    
    private float speed = 12f;

    private float baseY, amplitude, bSpeed, mDist;

    // Use this for initialization
    void Start()
    {
        elf = GetComponent<RectTransform>();
        // The seventh character of the tag must be a digit, or int.Parse throws; even digits keep
        // the elf on the left half, odd on the right.
        if (int.Parse(elf.tag.Substring(6, 1)) % 2 == 0)
        {
            isOnTheLeft = true;
        }
        else
        {
            isOnTheLeft = false;
        }

        // 현재 요정의 위치를 기억.
        oPos = elf.anchoredPosition;
        posT = elf.anchoredPosition;

        // Y 좌표 기억.
        baseY = elf.anchoredPosition3D.y;

        amplitude = 3f;
        bSpeed = Random.Range(4f, 6f);
        // Scales a 250-unit wander range to screen height, so at 1280 pixels high an elf moves at
        // most 125 either way.
        mDist = 250f * Screen.height / 2560f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // 움직임이 끝났으면 새로운 도착지 만들기.
            if (isDone)
            {
                // 현재 위치.
                posS = elf.anchoredPosition3D;

                // Values are 0 to 5, so about one target in six returns the elf to where it
                // started.
                if (Random.Range(0, 6) == 3)
                {
                    // 원래 위치로.
                    posE = oPos;
                }
                else
                {
                    posE = new Vector3(Random.Range(posS.x - mDist, posS.x + mDist), posS.y, posS.z);
                }

                // 화면에서 사라지지 않도록.
                if (isOnTheLeft)
                {
                    // Left-side elves stay between 100 units inside the left edge and -50, so they
                    // never cross the middle.
                    if (posE.x < Screen.width * -0.5f + 100f)
                    {
                        posE.x = Screen.width * -0.5f + 100f;
                    }
                    if (posE.x > -50f)
                    {
                        posE.x = -50f;
                    }
                }
                else
                {
                    if (posE.x > Screen.width * 0.5f - 100f)
                    {
                        posE.x = Screen.width * 0.5f - 100f;
                    }
                    if (posE.x < 50f)
                    {
                        posE.x = 50f;
                    }
                }
                
                // 시작위치와 목적지 사이 거리.
                journeyLength = Vector3.Distance(posS, posE);
                // 성곽 뒤로 가려지는 지점까지 거리.
                sLength = journeyLength * 0.95f;

                speed = Random.Range(18f, 28f);

                startTime = Time.time;

                sum = 0f;

                isDone = false;
            }

            // 움직이기.
            else
            {
                // 경과 시간.
                distCovered = (Time.time - startTime) * speed; // Find a fraction of the journey.
                fracJourney = distCovered / journeyLength;
                elf.anchoredPosition3D = Vector3.Lerp(posS, posE, fracJourney);

                // 성곽 뒤로 가려지는 지점에 도착하면 끝.
                sum = distCovered;
                if (sum > sLength)
                {
                    isDone = true;
                }
            }
        }
    }

    // 마지막에 Y 좌표 변경.
    private void LateUpdate()
    {
        posT = elf.anchoredPosition;

        // Runs after Update, so the bob overrides the y value the Lerp wrote; the elf always bobs
        // around baseY by 3 units, even when isStart is false.
        posT.y = baseY + amplitude * Mathf.Sin(bSpeed * Time.time);
        elf.anchoredPosition = posT;
    }
}
