/*
 * Same two-sprite flap as the UI version, but on a SpriteRenderer with the fixed item200 sprites
 * and intervals of 0.4 and 0.3 seconds.
 */
using UnityEngine;

/// <summary>
/// 새로운 요정 날개 퍼덕이기. (#4New -> #5Story)
/// </summary>
public class FlapWings4New : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private int cnt;
    private float timer;
    private Sprite[] wings = new Sprite[2];
    private bool isWide = true;
    private float limit = 0.4f;
    private int preWing;
    private int cntLimit = 10;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = transform.GetComponent<SpriteRenderer>();

        timer = Time.time;

        wings[0] = Resources.Load<Sprite>("Textures/Items2/item200");
        wings[1] = Resources.Load<Sprite>("Textures/Items2/item200_");
    }

    // Update is called once per frame
    void Update()
    {
        // 날개 퍼덕이기.
        if (Time.time - timer > limit)
        {
            timer = Time.time;

            isWide = !isWide;

            // Each toggle counts; past cntLimit the interval swaps and a new limit of 8 to 12
            // toggles is drawn.
            cnt++; // 빈도수 조절.
            if (cnt > cntLimit)
            {
                if (limit == 0.4f)
                {
                    limit = 0.3f;
                }
                else
                {
                    limit = 0.4f;
                }
                cntLimit = Random.Range(8, 13);
                cnt = 0;
            }
        }

        // The sprite is reassigned every frame from isWide, which starts true, so the wide frame
        // shows first.
        if (isWide)
        {
            spriteRenderer.sprite = wings[0];
        }
        else
        {
            spriteRenderer.sprite = wings[1];
        }
    }
}
