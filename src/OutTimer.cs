/*
 * Counts down from maxTime while isClockStart is set. Once per second it writes minutes:seconds
 * into timePad and adds one to MainGame.shopAdCoolSec.
 */
using UnityEngine;

public class OutTimer : MonoBehaviour {
	public bool isClockStart;
	public int min,sec;
	public double maxTime;
	public string timePad;

	private float timer;

	void Start(){
		timer = Time.time;
		min = (int)(maxTime/60.0);
		sec = (int)maxTime%60;
	}

	void Update()
	{
		if (isClockStart) {
			if (Time.time - timer >= 1) {
				timer = Time.time;
				MainGame.shopAdCoolSec++;
				DisplayTime();
			}
		}
	}

	void DisplayTime()
	{
		// Past 0:00 the decrement wraps to minute -1, so the next tick shows FREE and stops the
		// clock.
		if (this.min < 0) {
			isClockStart = false;
			timePad = "FREE";
		} else {
			timePad = this.min + ":" + this.sec.ToString("D2");
		}
		this.sec--;
		if (this.sec < 0) {
			this.sec = 59;
			this.min--;
		}
	}
}
