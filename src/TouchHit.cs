/*
 * Forwards each pointer press on this object to GameManager.instance.OnHit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchHit : MonoBehaviour, IPointerDownHandler {
	public void OnPointerDown(PointerEventData eventData){
		GameManager.instance.OnHit ();
	}
}
