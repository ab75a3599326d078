/*
 * Wires the attached Button to show the ad for placementId. Every frame it rechecks whether Unity
 * Ads is initialized and reports that placement ready, and keeps the button clickable only while
 * both hold.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UnityAdsButton : MonoBehaviour
{
    [SerializeField] private string placementId;
    private Button _button;

    void Start()
    {
		_button = transform.GetComponent<Button>();
        if (_button) {
			_button.interactable = false;
			_button.onClick.AddListener(ShowAd);
        }
    }

    void Update()
    {
        if (_button == null)
        {
            return;
        }

        _button.interactable = Advertisement.isInitialized && Advertisement.IsReady(placementId);
    }

    public void ShowAd()
    {
        Advertisement.Show(placementId);
    }
}
