/*
 * Animates a sparkle on the child Image named Image_effect by swapping between two loaded frames
 * every 0.3 seconds. Objects tagged Heart blink continuously. Others keep the sparkle hidden until
 * their anchored y drops below zero. They show it on that tick, blink on later ticks, and hide it
 * again once anchored x passes 1500.
 */
using UnityEngine;
using UnityEngine.UI;

public class SparkleEffect : MonoBehaviour
{
	private float timer;
	private bool isZero;
	private bool isHeart;
	private bool isSeen;

	private Image bg;
	private RectTransform obj;
	private Sprite[] effects = new Sprite[2];

	void Start ()
	{
		obj = GetComponent<RectTransform> ();
		bg = transform.FindChild("Image_effect").GetComponent<Image>();
		if (this.transform.CompareTag ("Heart")) {
			isHeart = true;
			this.effects [0] = Resources.Load<Sprite> ("Textures/Effects/heartSparkle0");
			this.effects [1] = Resources.Load<Sprite> ("Textures/Effects/heartSparkle1");
		} else {
			isHeart = false;
			bg.gameObject.SetActive(false);
			this.effects [0] = Resources.Load<Sprite> ("Textures/Effects/flowerSparkle0");
			this.effects [1] = Resources.Load<Sprite> ("Textures/Effects/flowerSparkle1");
		}
		timer = Time.time;
	}

	void Update(){
		if (Time.time - timer > 0.3f) {
			timer = Time.time;
			if (isHeart) {
				ObjectBlinks ();
			} else {
				if (obj.anchoredPosition.y < 0f) {
					if (!isSeen) {
						isSeen = true;
						bg.gameObject.SetActive(true);
					} else {
						ObjectBlinks ();			
					}
				}
			}
			// isZero flips on every tick, even when no blink happened, and picks which frame
			// ObjectBlinks shows next.
			isZero = !isZero;
		}

		if (isSeen) {
			if(obj.anchoredPosition.x > 1500f){
				isSeen = false;
				bg.gameObject.SetActive(false);
			}
		}
	}


	void ObjectBlinks () {
		if (this.isZero) {
			bg.sprite = this.effects [0];
		} else {
			bg.sprite = this.effects [1];
		}
	}

}
