using UnityEngine;

/// <summary>
/// 스토리 씬의 두 번째 캔버스. 요정, 새, 타이머가 쓰는 값을 static으로 가진다.
/// </summary>
public class MainGame : MonoBehaviour
{
    // 꽃과 떨어지는 선물 상자의 부모.
    public static Transform canvas2;

    public static bool isGiftBoxOpen = false;

    public static int shopAdCoolSec = 0;

    void Awake()
    {
        canvas2 = transform;
    }
}
