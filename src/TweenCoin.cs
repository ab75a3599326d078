/*
 * OnComplate adds _addCoin to the GameManager heart count, restarts the _lastCoin tween, then
 * hides this coin.
 */
using UnityEngine;
using DG.Tweening;

public class TweenCoin : MonoBehaviour {
	public DOTweenAnimation _tween;
	public DOTweenAnimation _lastCoin;
	public GameManager _gm;
	public int _addCoin = 1;

	public void OnComplate(){
		_gm.AddHeartCount (_addCoin);
		_lastCoin.DORestart (false);
		this.gameObject.SetActive (false);
	}
}
