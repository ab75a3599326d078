// Stand-in for the game's AdMob plug-in script: no ad network; a banner shown is written to the log.
using UnityEngine;

public class AdmobRewardManager : MonoBehaviour
{
    public void ShowBanner()
    {
        Debug.Log("banner shown");
    }
}
