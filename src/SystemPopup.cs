/*
 * Settings popup that toggles the stored Sound preference between 0 and 1. It shows _soundOff when
 * the value is 1, tells GameManager.RefreshSound whether the value is 0, and opens external pages.
 */
using UnityEngine;

public class SystemPopup : MonoBehaviour {
	public GameObject _soundOff;

	void Start(){
		int _sound = PlayerPrefs.GetInt ("Sound", 0);
		_soundOff.SetActive (_sound == 0 ? false : true);
	}

	public void OnSound(){
		int _sound = PlayerPrefs.GetInt ("Sound", 0);
		// A missing key reads as 0; the new value reaches GameManager before it is saved.
		_sound = _sound == 0 ? 1 : 0;
		_soundOff.SetActive (_sound == 0 ? false : true);
		GameManager.instance.RefreshSound (0 == _sound);
		PlayerPrefs.SetInt ("Sound",_sound);
	}

	public void OnFacebook(){
		Application.OpenURL ("https://www.facebook.com/examplestudio");
	}

	public void OnSelmetro(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.otherapp");
	}

	public void OnBack() {
		SoundPlayManager.instance.PlayUIButton();
		this.gameObject.SetActive(false);
	}
}
