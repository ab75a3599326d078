/*
 * Holds the shop item list and hides its own GameObject when OnBack is called.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {
	public ShopItem[] _arrShop;

	public void OnBack() {
		SoundPlayManager.instance.PlayUIButton();
		this.gameObject.SetActive(false);
	}
}
