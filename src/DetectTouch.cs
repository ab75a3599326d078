/*
 * On a pointer press on this object, logs its name and sets MainGame.isGiftBoxOpen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DetectTouch : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log(this.gameObject.name + " Was Clicked.");
        MainGame.isGiftBoxOpen = true;
    }
}
