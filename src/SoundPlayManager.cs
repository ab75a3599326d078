/*
 * Keeps a pool of AudioSources and a clip table. Each Play method puts its fixed clip index (hit
 * 0, hug 1, game over 2, fever 3, ad 4) on the first source not playing. Overlapping sounds
 * therefore use separate sources, and a sound is dropped when every source is busy. Awake stores
 * this component in the static instance that other scripts call through.
 */
using UnityEngine;

public class SoundPlayManager : MonoBehaviour
{
	public AudioClip[] _clip;
	public AudioSource[] _source;
	public static SoundPlayManager instance;

	void Awake() {
		instance = this;
	}

	public void PlayHit() {
		for (int i = 0 ; i < _source.Length ; i++){
			if (!_source[i].isPlaying) {
				_source[i].clip = _clip[0];
				_source[i].Play();
				break;
			}
		}
	}

	public void PlayHug() {
		for (int i = 0 ; i < _source.Length ; i++){
			if (!_source[i].isPlaying) {
				_source[i].clip = _clip[1];
				_source[i].Play();
				break;
			}
		}
	}

	public void PlayGameOver() {
		for (int i = 0 ; i < _source.Length ; i++){
			if (!_source[i].isPlaying) {
				_source[i].clip = _clip[2];
				_source[i].Play();
				break;
			}
		}
	}

	public void PlayFever() {
		for (int i = 0 ; i < _source.Length ; i++){
			if (!_source[i].isPlaying) {
				_source[i].clip = _clip[3];
				_source[i].Play();
				break;
			}
		}
	}

	public void PlayUIButton(){
	}

	public void PlayUIAd() {
		for (int i = 0 ; i < _source.Length ; i++){
			if (!_source[i].isPlaying) {
				_source[i].clip = _clip[4];
				_source[i].Play();
				break;
			}
		}
	}

	/// <summary>
	/// Applies one volume to every source in the pool.
	/// </summary>
	public void SetVolumeSize(float n){
		for(int i=0;i<_source.Length;i++){
			_source[i].volume = n;
		}
	}
}
