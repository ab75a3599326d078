/*
 * Drives the end-of-game screen. GameEnd first hides the action buttons and schedules FirstOpen at
 * 0.5 s and SecondOpen at 1 s. FirstOpen shows the revive and free-gift offers only when the
 * rewarded video ad is ready. A free-gift counter kept in PlayerPrefs under "_freeGiftCount" picks
 * the coin reward and advances after each claim, so rewards rise across games and then pause.
 * Rewards are granted through GameManager: coins via its EffectManager, or a revive. Meanwhile,
 * Update blinks the reward label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class EndState : MonoBehaviour
{
    public GameObject _button;
    public GameObject _freeGift;
    public GameObject _revive;
    public GameObject _freeGiftPlayIcon;
    public Image _freeGiftIcon;
    public GameObject _charData;
    public GameObject _setting;
    public Text _addCountLabel;
    public Sprite _giftBox;
    public Sprite _moviePlay;
    private int _freeGiftCount;
    private int _addCount;
    private const float _tick = 0.5f;
    private float _curTime = 0.0f;
    bool checkRevive = false;

    /// <summary>
    /// Toggles the label every 0.5 s. Resetting _curTime to zero drops any overshoot. For example,
    /// with 0.45 s so far and a 0.1 s frame, the label toggles at 0.55 s and the extra 0.05 s is
    /// lost.
    /// </summary>
    void Update()
    {
        _curTime += Time.deltaTime;

        if(_curTime >= _tick)
        {
            _curTime = 0.0f;
            _addCountLabel.gameObject.SetActive(!_addCountLabel.gameObject.activeInHierarchy);
        }
    }

    public void GameEnd(bool revive)
    {
        _revive.SetActive(false);
        _freeGift.SetActive(false);
        _button.SetActive(false);
        _charData.SetActive(true);
        _setting.SetActive(true);
        // Stored here because FirstOpen reads it later, after the Invoke delay.
        checkRevive = revive;

        // Invoke calls by string, so these literals must match the method names exactly.
        Invoke("FirstOpen", 0.5f);
        Invoke("SecondOpen", 1.0f);
    }

    void FirstOpen()
    {
        // Ad readiness is checked again at 0.5 s. If no ad is ready, neither offer appears, even
        // when revive was allowed.
        if(Advertisement.IsReady("rewardedVideo") == true)
        {
            _revive.SetActive(false);
            if(checkRevive == true)
            {
                _revive.SetActive(true);
            }
           
            _freeGift.SetActive(true);
            _freeGiftIcon.sprite = _moviePlay;

            // Re-read from PlayerPrefs each time, so the counter carries over between games and
            // app sessions.
            _freeGiftCount = PlayerPrefs.GetInt("_freeGiftCount", 0);
           
            CalCount();
        }
        else
        {
            _revive.SetActive(false);
            _freeGift.SetActive(false);
        }
    }

    void SecondOpen()
    {
       
        _button.SetActive(true);
    }

    /// <summary>
    /// Maps the counter to the offer shown. At 0, 1 and 2 the offers are +30, +40 and +50 coins,
    /// each watched through an ad. At 3 the gift-box icon appears for +50 with no ad (see
    /// OnFreeGift). At 4 and 5 the offer is hidden and the counter moves on. At 6 it is hidden and
    /// the counter resets. Trace: after claiming at 3 the counter saves 4, and the next three end
    /// screens save 5, 6 and then 0, so the fourth one offers +30 again.
    /// </summary>
    void CalCount()
    {
        _addCount = 0;

        switch(_freeGiftCount)
        {
            case 0:
                _addCount = 30;
                break;
            case 1:
                _addCount = 40;
                break;
            case 2:
                _addCount = 50;
                break;
            case 3:
                _freeGiftIcon.sprite = _giftBox;
                _addCount = 50;
                break;
            case 4:
                _freeGift.SetActive(false);
                _freeGiftCount += 1;
                PlayerPrefs.SetInt("_freeGiftCount", _freeGiftCount);
                break;
            case 5:
                _freeGift.SetActive(false);
                _freeGiftCount += 1;
                PlayerPrefs.SetInt("_freeGiftCount", _freeGiftCount);
                break;
            case 6:
                _freeGift.SetActive(false);
                _freeGiftCount = 0;
                PlayerPrefs.SetInt("_freeGiftCount", _freeGiftCount);
                break;
        }

        _addCountLabel.text = string.Format("+{0}", _addCount.ToString());
    }

    public void OnFreeGift()
    {
        // At count 3 the gift is granted at once, without an ad, and the counter moves to 4.
        if (_freeGiftCount == 3)
        {
            SoundPlayManager.instance.PlayUIAd();
            _freeGift.SetActive(false);
            GameManager.instance.em.OnTweenCoin50();
            _freeGiftCount += 1;
            PlayerPrefs.SetInt("_freeGiftCount", _freeGiftCount);
        }
        else
        {
            SelectAdNwatch(AdState.GOLD);
        }
    }

    public void OnRevive()
    {
        SelectAdNwatch(AdState.REVIVE);
    }

    /// <summary>
    /// Does nothing when no rewarded ad is ready. The reward runs in the ad's result callback, and
    /// only when the result's string is "Finished", so a skipped or failed ad grants nothing.
    /// </summary>
    void SelectAdNwatch(AdState state)
    {
        if (Advertisement.IsReady("rewardedVideo") == true)
        {
            var options = new ShowOptions { resultCallback = result =>
            {
                if (result.ToString() == "Finished")
                {
                    switch (state)
                    {
                        case AdState.GOLD:
                            SoundPlayManager.instance.PlayUIAd();
                            _freeGift.SetActive(false);
                            switch(_freeGiftCount)
                            {
                                case 0:
                                    GameManager.instance.em.OnTweenCoin30();
                                    break;
                                case 1:
                                    GameManager.instance.em.OnTweenCoin40();
                                    break;
                                case 2:
                                    GameManager.instance.em.OnTweenCoin50();
                                    break;
                                case 3:
                                    GameManager.instance.em.OnTweenCoin50();
                                    break;
                            }
                            // Incremented after the reward, so the next CalCount offers the next
                            // tier.
                            _freeGiftCount += 1;
                            PlayerPrefs.SetInt("_freeGiftCount", _freeGiftCount);
                            break;
                        // Revive sets GameManager's revive flag and refreshes the character, then
                        // hides the character-data and settings panels so play can resume.
                        case AdState.REVIVE:
                            _revive.SetActive(false);
                            GameManager.instance.revive = true;
                            GameManager.instance.RefreshCharacter();
                            _charData.SetActive(false);
                            _setting.SetActive(false);
                            break;
                    }
                }
            }};

            Advertisement.Show("rewardedVideo", options);
        }
    }
}
