using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 보드의 블록, 또는 블록 모양의 이펙트.
/// </summary>
public class Block : MonoBehaviour
{
    // BlockState 값으로 인덱스 (0은 비워 둔다).
    [SerializeField]
    Sprite[] _stateSprites;

    [SerializeField]
    Sprite _hitSprite;

    public BlockState curState;

    // 이펙트 재생 중 (PungBlock.OnComplate에서 해제).
    public bool pung = false;

    public void SetState(BlockState state)
    {
        curState = state;
        GetComponent<Image>().sprite = _stateSprites[(int)state];
    }

    // 트윈은 EffectManager가 다시 시작한다.
    public void SetPungState(BlockState state)
    {
        SetState(state);
        pung = true;
    }

    public void SetDevilPung()
    {
        SetState(BlockState.Devil);
        Pung();
    }

    public void SetAngelPung()
    {
        SetState(BlockState.Angel);
        Pung();
    }

    public void SetGoldPung()
    {
        SetState(BlockState.Gold);
        Pung();
    }

    public void SetHit()
    {
        GetComponent<Image>().sprite = _hitSprite;
        Pung();
    }

    void Pung()
    {
        pung = true;
        GetComponent<DOTweenAnimation>().DORestart();
    }
}
