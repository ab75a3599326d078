using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds per-item shop state and UI references that GameManager's one-second tick reads and
/// updates.
/// </summary>
public class ShopItem : MonoBehaviour 
{
    public GameObject _frontLock;

    public bool _unLock;

    public int _second;

    public int _constSecond;

    public int _getHeartCount;

    public int _unLockBestScore;

    public GameObject _playMovie;

    public Text _waitTime;
    
}
