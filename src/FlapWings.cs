/*
 * Animates wings on a UI Image by toggling between two sprites chosen by myWings, reloading them
 * whenever myWings changes, and switching the flap rate between two speeds after a random number
 * of flaps.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 요정 날개 퍼덕이기. (#5Story)
/// </summary>
public class FlapWings : MonoBehaviour
{
    public int myWings;

    private int preWing;    
    private Image img;
    private int cnt;
    private float timer;
    private Sprite[] wings = new Sprite[2];
    private bool isWide = true;
    private float limit = 0.3f;
    private int cntLimit = 10;

    // Use this for initialization
    void Start()
    {
        img = transform.GetComponent<Image>();

        timer = Time.time;

        ChangeImages();
    }

    /// <summary>
    /// 이미지 바꾸기.
    /// </summary>
    private void ChangeImages()
    {
        // For myWings 7 this loads item207 and item207_ under Textures/Items2.
        wings[0] = Resources.Load<Sprite>("Textures/Items2/item2" + myWings.ToString("D2"));
        wings[1] = Resources.Load<Sprite>("Textures/Items2/item2" + myWings.ToString("D2") + "_");

        preWing = myWings;
    }

    // Update is called once per frame
    void Update()
    {
        if (myWings != preWing)
        {
            ChangeImages();
        }

        // 날개 퍼덕이기.
        if (Time.time - timer > limit)
        {
            timer = Time.time;

            isWide = !isWide;

            cnt++; // 빈도수 조절.
            if (cnt > cntLimit)
            {
                // After more than cntLimit flaps (8 to 12), the interval switches between 0.3 and
                // 0.2 s; exact float comparison works because only these two literals are ever
                // assigned.
                if (limit == 0.3f)
                {
                    limit = 0.2f;
                }
                else
                {
                    limit = 0.3f;
                }

                cntLimit = Random.Range(8, 13);
                cnt = 0;
            }
        }

        if (isWide)
        {
            img.sprite = wings[0];
        }
        else
        {
            img.sprite = wings[1];
        }
    }
}
