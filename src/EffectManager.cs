/*
 * Plays short visual effects from pools of effect objects that are placed ahead of time. Each
 * pooled On* method scans its array in order, activates the first object that is inactive, sets it
 * up and restarts its animation, then stops so that one call shows one effect. An object is reused
 * only after it is inactive again. When every object in a pool is active, the call shows nothing.
 * The three fixed-amount coin effects are single objects and are restarted without any check.
 * EndState calls those through GameManager.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    [SerializeField]
    private PungBlock[] _leftPung;
    [SerializeField]
    private PungBlock[] _rightPung;
    [SerializeField]
    public Block[] _devilPung;
    [SerializeField]
    public Block[] _angelPung;
    [SerializeField]
    public Block[] _goldPung;
    [SerializeField]
    public TweenCoin[] _tweenCoin;
    public TweenCoin _tweenCoin30;
    public TweenCoin _tweenCoin40;
    public TweenCoin _tweenCoin50;
    [SerializeField]
    public Block[] _leftHit;
    [SerializeField]
    public Block[] _rightHit;

    /// <summary>
    /// Picks the first inactive left effect. The state is written to the Block component on the
    /// same GameObject before DORestart replays its DOTween animation from the start. If every
    /// element is active, the loop ends and nothing is shown.
    /// </summary>
    public void OnLeftPung(BlockState state)
    {
        for (int i = 0; i < _leftPung.Length; i++)
        {
            if(_leftPung[i].gameObject.activeInHierarchy == false)
            {
                _leftPung[i].gameObject.SetActive(true);
                _leftPung[i].GetComponent<Block>().SetPungState(state);
                _leftPung[i].GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
                break;
            }
        }
    }

    /// <summary>
    /// Mirrors OnLeftPung, using the right-side pool.
    /// </summary>
    public void OnRightPung(BlockState state)
    {
        for (int i = 0; i < _rightPung.Length; i++)
        {
            if (_rightPung[i].gameObject.activeInHierarchy == false)
            {
                _rightPung[i].gameObject.SetActive(true);
                _rightPung[i].GetComponent<Block>().SetPungState(state);
                _rightPung[i].GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same pool search as the pung methods, but the setup is done by Block.SetDevilPung
    /// with no separate tween restart here.
    /// </summary>
    public void OnDevilPung()
    {
        for (int i = 0; i < _devilPung.Length; i++)
        {
            if (_devilPung[i].gameObject.activeInHierarchy == false)
            {
                _devilPung[i].gameObject.SetActive(true);
                _devilPung[i].SetDevilPung();
                break;
            }
        }
    }

    public void OnAngelPung()
    {
        for (int i = 0; i < _angelPung.Length; i++)
        {
            if (_angelPung[i].gameObject.activeInHierarchy == false)
            {
                _angelPung[i].gameObject.SetActive(true);
                _angelPung[i].SetAngelPung();
                break;
            }
        }
        // The hug sound is played after the loop, so it plays even when the angel pool had no free
        // object.
        SoundPlayManager.instance.PlayHug();
    }

    public void OnGoldPung()
    {
        for (int i = 0; i < _goldPung.Length; i++)
        {
            if (_goldPung[i].gameObject.activeInHierarchy == false)
            {
                _goldPung[i].gameObject.SetActive(true);
                _goldPung[i].SetGoldPung();
                break;
            }
        }
    }

    public void OnLeftHit()
    {
        // The hit sound plays before the pool search, so it is heard even when no hit effect can
        // be shown. The same holds for OnRightHit.
        SoundPlayManager.instance.PlayHit();
        for (int i = 0; i < _leftHit.Length; i++)
        {
            if (_leftHit[i].gameObject.activeInHierarchy == false)
            {
                _leftHit[i].gameObject.SetActive(true);
                _leftHit[i].SetHit();
                break;
            }
        }
    }

    public void OnRightHit()
    {
        SoundPlayManager.instance.PlayHit();
        for (int i = 0; i < _rightHit.Length; i++)
        {
            if (_rightHit[i].gameObject.activeInHierarchy == false)
            {
                _rightHit[i].gameObject.SetActive(true);
                _rightHit[i].SetHit();
                break;
            }
        }
    }

    /// <summary>
    /// Uses the shared coin pool. Unlike the pung effects, the tween is reached through the
    /// TweenCoin's _tween field.
    /// </summary>
    public void OnTweenCoin()
    {
        for (int i = 0; i < _tweenCoin.Length; i++)
        {
            if (_tweenCoin[i].gameObject.activeInHierarchy == false)
            {
                _tweenCoin[i].gameObject.SetActive(true);
                _tweenCoin[i]._tween.DORestart(false);
                break;
            }
        }
    }

    /// <summary>
    /// There is no activity check, so a repeat call while the coin is still showing restarts the
    /// same object's tween rather than starting a second one.
    /// </summary>
    public void OnTweenCoin30()
    {
        _tweenCoin30.gameObject.SetActive(true);
        _tweenCoin30._tween.DORestart();
    }

    public void OnTweenCoin40()
    {
        _tweenCoin40.gameObject.SetActive(true);
        _tweenCoin40._tween.DORestart();
    }

    public void OnTweenCoin50()
    {
        _tweenCoin50.gameObject.SetActive(true);
        _tweenCoin50._tween.DORestart();
    }
}
