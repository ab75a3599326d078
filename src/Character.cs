/*
 * Shows a character's pose by setting its Image sprite from the pose's array, indexed by the
 * chosen character number that SetSprite stores. OnAttack shows the attack sprite and schedules
 * Refresh 0.1 seconds later, cancelling any pending Refresh first, so rapid attacks return to idle
 * 0.1 seconds after the last one. Hug and die sprites stay until SetSprite or Refresh runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터. 포즈별 스프라이트를 캐릭터 번호(컬렉션 인덱스)로 고른다.
/// </summary>
public class Character : MonoBehaviour
{
    [SerializeField]
    Sprite[] _idle;

    [SerializeField]
    Sprite[] _attack;

    [SerializeField]
    Sprite[] _hug;

    [SerializeField]
    Sprite[] _die;

    const float _attackTime = 0.1f;

    int _select;

    public void SetSprite(int select)
    {
        _select = select;
        Refresh();
    }

    public void Refresh()
    {
        GetComponent<Image>().sprite = _idle[_select];
    }

    public void OnAttack()
    {
        GetComponent<Image>().sprite = _attack[_select];
        CancelInvoke("Refresh");
        Invoke("Refresh", _attackTime);
    }

    public void OnHug()
    {
        GetComponent<Image>().sprite = _hug[_select];
    }

    public void OnDie()
    {
        GetComponent<Image>().sprite = _die[_select];
    }
}
