/*
 * Forwards each pointer press on this object to GameManager.instance.OnHug.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchHug : MonoBehaviour, IPointerDownHandler {
	public void OnPointerDown(PointerEventData eventData){
		GameManager.instance.OnHug ();
	}
}
