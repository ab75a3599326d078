/*
 * Static app and zone ID strings, readable without an instance.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public static string AppID = "YOUR_APP_ID";
    public static string InterstitialZoneID = "YOUR_INTERSTITIAL_ZONE_ID";
    public static string CurrencyZoneID = "YOUR_CURRENCY_ZONE_ID";
}
