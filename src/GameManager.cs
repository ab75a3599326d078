/*
 * Runs a tap game in which the front block decides each input: OnHit scores a strike on anything
 * but an angel, OnHug accepts only an angel, and the wrong input ends the round through
 * OnGameOver. A gauge drains every frame at the rate of the current speed tier, and each accepted
 * input refills it. GaugeSpeedTable parses a text table into GaugeSpeedData rows of hit threshold,
 * rise and drain speed, and InitHitTimer turns such rows, fetched through GameDataManager, into
 * those tiers. The block queue is rebuilt at each start from ten rows of random data. It is drawn
 * into the visible slots, rotated after hits and partly turned to gold by fever. Best score,
 * hearts, fever progress, sound and shop cooldowns live in PlayerPrefs, are loaded in Start, and a
 * one-second tick in Update drives the shop timers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// One parsed row of the gauge speed table: a hit-count threshold with the gauge rise per accepted
/// input and drain per second for that tier.
/// </summary>
public class GaugeSpeedData
{
	/// <summary>
	/// Taken from the first column, but lookups key rows by their position in the file, not by this
	/// value.
	/// </summary>
	public int index = 0;

	// 해당 연타 충족 카운트.
	public int currentHitCount = 0;

	// 게이지 상승 속도.
	public float up = 0.0f;

	// 게이지 감소 속도.
	public float down = 0.0f;
}

public class GaugeSpeedTable
{
	/// <summary>
	/// Number of data rows, read from the first line of the file; rows after that count are
	/// ignored.
	/// </summary>
	public int _gaugeSpeedBaseCnt = 0;

	public Dictionary<int, GaugeSpeedData>	_gaugeSpeedScriptData;

	/// <summary>
	/// Set before parsing starts, so every call after the first returns at once.
	/// </summary>
	public bool _bReadGaugeSpeedScriptData = false;

	/// <summary>
	/// StringSplitOptions value 0 keeps empty entries, so a trailing newline yields an empty last
	/// element that the row loop never reaches.
	/// </summary>
	public static string[] ReadFileOut(string path)
	{
		string[] linebreak =  { "\n" };
		TextAsset bindata = Resources.Load(path) as TextAsset;
		string[] lines = bindata.text.Split(linebreak, 0);
		return lines;
	}

	public void ReadGaugeSpeedScriptData()
	{
		if (_bReadGaugeSpeedScriptData)
			return;

		_bReadGaugeSpeedScriptData = true;

		// Each row after the count line is "index,hitCount,up,down"; a short row or a bad number
		// throws during the loop.
		string text = "DataTable/GaugeSpeed_Data_Tbl";
		string[] lines = ReadFileOut( text );

		_gaugeSpeedBaseCnt = int.Parse(lines[0]);
		_gaugeSpeedScriptData = new Dictionary<int, GaugeSpeedData>();

		for (int ii = 0;ii < _gaugeSpeedBaseCnt;ii++)
		{
			string[] items = lines[ii + 1].Split(',');

			GaugeSpeedData data		= new GaugeSpeedData();
			data.index				= int.Parse(items[0]);

			data.currentHitCount	= int.Parse(items[1]);
			// Decimals are read with a point whatever the device culture.
			data.up					= float.Parse(items[2], CultureInfo.InvariantCulture);
			data.down				= float.Parse(items[3], CultureInfo.InvariantCulture);

			// Keyed by row position, so rows 0..count-1 are always present and GetGaugeSpeed can
			// index them directly.
			_gaugeSpeedScriptData.Add(ii, data);
		}
	}

	/// <summary>
	/// Returns null for an index at or past the row count, or for a key that is absent, such as a
	/// negative index.
	/// </summary>
	public GaugeSpeedData GetGaugeSpeed(int index)
	{
		if (index >= _gaugeSpeedScriptData.Count)
			return null;

		GaugeSpeedData basedata;
		_gaugeSpeedScriptData.TryGetValue(index, out basedata);
		if (basedata == null)
			return null;

		return basedata;
	}
}


/// <summary>
/// Single scene controller reached through the static instance; it owns the round state, the block
/// queue, the gauge and the shop countdowns.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other components can use it only after this object has started.
    /// </summary>
    public static GameManager instance;

    [SerializeField]
    Character _leftCharacter;

    [SerializeField]
    Character _rightCharacter;

    [SerializeField]
    EffectManager _em;

    [SerializeField]
    GameObject _ingameBtnObject;

    [SerializeField]
    GameObject _endObject;

    [SerializeField]
    GameObject _startBtnObject;

    [SerializeField]
    GameObject _exitPopup;

    [SerializeField]
    GameObject _systemPopup;

    [SerializeField]
    GameObject _feverEffect;

    // 천사 또는 악마 밟았을 경우 상호작용 금지 ㅡㅡ.
    public bool hug = false;

    /// <summary>
    /// Gates gauge draining in Update; Init sets it, and OnGameOver clears it so the game-over path
    /// runs once.
    /// </summary>
    public bool gameStart = false;

    /// <summary>
    /// Set right after a devil is struck and cleared by the next hit; a hug while it is set plays
    /// the coin tween twice.
    /// </summary>
    public bool devilCrush = false;

    /// <summary>
    /// When true, OnGameStart continues through InitRevive, keeping the hit count; OnGameOver
    /// clears it.
    /// </summary>
    public bool revive = false;

    [SerializeField]
    EndState _endState;

    // current Hit
    int _currentHitIndex;

    // 현재 연타 카운트.
    int _currentHitCount;

    [SerializeField]
    Text _countLabel;

    [SerializeField]
    Image _gaugeBar;

    [SerializeField]
    DG.Tweening.DOTweenAnimation _tweenCountLabel;

    [SerializeField]
    DG.Tweening.DOTweenAnimation _tweenGaugeBar;

    [SerializeField]
    Text _heartCountLabel;

    /// <summary>
    /// Heart currency, persisted under "_heartCount" whenever it changes through this class's
    /// methods.
    /// </summary>
    int _heartCount;

    [SerializeField]
    Text _bestCountLabel;

    int _bestCount;

    [SerializeField]
    CollectionPanel _collectionPanel;

    [SerializeField]
    ShopPanel _shopPanel;
    /// <summary>
    /// Length of the shop tick in seconds; _curTime accumulates frame time toward it.
    /// </summary>
    const float _tickFrame = 1.0f;
    float _curTime;

    // 캐릭터 선택 셋팅.
    public int selectCharacter;

    /// <summary>
    /// Qualifying hits since the last fever; persisted on every change, so progress survives a
    /// restart.
    /// </summary>
    int _feverCount;

    /// <summary>
    /// Set in the inspector; the hit that brings _feverCount to this value triggers fever.
    /// </summary>
    [SerializeField]
    int constFeverCount;

    public BGMPlayer _bgm;

    public GameObject _BG02;

    public AdmobRewardManager _adMobShow;

    /// <summary>
    /// Ten 20-entry buffers whose contents SetTotalList overwrites from random-data rows 0..9
    /// before any use.
    /// </summary>
    byte[] _random01 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random02 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random03 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random04 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random05 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random06 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random07 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random08 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random09 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    byte[] _random10 = { 2, 3, 4, 4, 5, 1, 3, 3, 2, 1, 4, 2, 1, 3, 2, 4, 5, 4, 1, 3 };

    /// <summary>
    /// Visible slots; slot i shows _listTotalBlock[i], and slot 0 is the block that OnHit and OnHug
    /// test.
    /// </summary>
    public Block[] _block;

    /// <summary>
    /// Ordered block queue, front at index 0; SetTotalList fills it with 200 entries, and fever
    /// needs at least 30 of them.
    /// </summary>
    List<BlockState> _listTotalBlock = new List<BlockState>();

    /// <summary>
    /// Original states of the entries fever turned to gold, in queue order; RefreshBlock returns
    /// them one per rotation.
    /// </summary>
    List<BlockState> _listGoldBlock = new List<BlockState>();

    // 연타속도 
    List<GameTimer> _listGameTimer = new List<GameTimer>();
    public Text heartCountLabel
    {
        get { return _heartCountLabel; }
    }

    public int heartCount
    {
        get { return _heartCount; }
        set { _heartCount = value; }
    }

    public int bestCount
    {
        get { return _bestCount; }
    }

    /// <summary>
    /// Setup order matters: instance and speed tiers come first, then Init builds the queue, then
    /// saved values are loaded into the UI.
    /// </summary>
    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }


        instance = this;
		// Tiers must exist before the first UpdateGauge, which indexes _listGameTimer.
		InitHitTimer();

        _leftCharacter.gameObject.SetActive(true);
        _rightCharacter.gameObject.SetActive(false);

        // With first set, the queue is built but not drawn; the blocks are drawn when OnGameStart
        // calls Init again.
        Init(true);

        // Init leaves gameStart true; resetting it here keeps the gauge from draining on the title
        // screen.
        gameStart = false;

        _exitPopup.SetActive(false);

        _ingameBtnObject.SetActive(false);

        _startBtnObject.SetActive(true);
        _endState.gameObject.SetActive(false);

        // Missing keys fall back to 0, so a fresh install starts with no best, hearts or fever
        // progress, and character 0.
        _feverCount = PlayerPrefs.GetInt("_feverCount", 0);

        _bestCount = PlayerPrefs.GetInt("_bestCount", 0);
        _bestCountLabel.text = string.Format("BEST {0}", _bestCount);

       _heartCount = PlayerPrefs.GetInt("_heartCount", 0);

        _heartCountLabel.text = _heartCount.ToString();

        selectCharacter = PlayerPrefs.GetInt("selectCharacter", 0);

        _collectionPanel.Load();
        _collectionPanel.LoadBestScore();
        _collectionPanel.OnRefresh(true, _bestCount, selectCharacter, _heartCount);

        SetSelectCharacter(selectCharacter);

        // sound
        int sound = PlayerPrefs.GetInt("Sound", 0);
        // A stored 0 means sound on, so sound defaults to on.
        RefreshSound(sound == 0);

        _bgm.PlayMainBGM();

        // ShopItem 초기화.
        {
            // Stored remaining cooldown seconds per shop item, defaulting to 300, 600, 900, 1200
            // and 1800.
            _shopPanel._arrShop[0]._second = PlayerPrefs.GetInt("ShopItem" + 0.ToString(),  300);
            _shopPanel._arrShop[1]._second = PlayerPrefs.GetInt("ShopItem" + 1.ToString(), 600);
            _shopPanel._arrShop[2]._second = PlayerPrefs.GetInt("ShopItem" + 2.ToString(), 900);
            _shopPanel._arrShop[3]._second = PlayerPrefs.GetInt("ShopItem" + 3.ToString(), 1200);
            _shopPanel._arrShop[4]._second = PlayerPrefs.GetInt("ShopItem" + 4.ToString(), 1800);

            // 1 means the reward is claimable; a missing key counts as unlocked.
            _shopPanel._arrShop[0]._unLock = PlayerPrefs.GetInt("ShopItemUnLock" + 0.ToString(), 1) == 1 ? true: false;
            _shopPanel._arrShop[1]._unLock = PlayerPrefs.GetInt("ShopItemUnLock" + 1.ToString(), 1) == 1 ? true : false;
            _shopPanel._arrShop[2]._unLock = PlayerPrefs.GetInt("ShopItemUnLock" + 2.ToString(), 1) == 1 ? true : false;
            _shopPanel._arrShop[3]._unLock = PlayerPrefs.GetInt("ShopItemUnLock" + 3.ToString(), 1) == 1 ? true : false;
            _shopPanel._arrShop[4]._unLock = PlayerPrefs.GetInt("ShopItemUnLock" + 4.ToString(), 1) == 1 ? true : false;
        }

        // Starting at the full tick makes the first Update run the shop refresh at once.
        _curTime = _tickFrame;
    }

    /// <summary>
    /// Sums every collection entry's bestScore; an empty collection gives 0.
    /// </summary>
    public int GetTotalScore()
    {
        int total = 0;
        for (int i = 0; i < _collectionPanel.listCollection.Length; ++i)
        {
            total += _collectionPanel.listCollection[i].bestScore;
        }
        return total;
    }

    /// <summary>
    /// Drives both the music player and the effect player, at full volume or silent.
    /// </summary>
    public void RefreshSound(bool on)
    {
        if (on)
        {
            _bgm.SetVolumeSize(1.0f);
            SoundPlayManager.instance.SetVolumeSize(1.0f);
        }
        else
        {
            _bgm.SetVolumeSize(0.0f);
            SoundPlayManager.instance.SetVolumeSize(0.0f);
        }
    }

    public EffectManager em
    {
        get
        {
            return _em;
        }
    }
    /// <summary>
    /// Refreshes both characters even though only one is active, so switching shows the chosen
    /// sprite at once.
    /// </summary>
    public void SetSelectCharacter(int select)
    {
        _leftCharacter.Refresh();
        _leftCharacter.SetSprite(select);

        _rightCharacter.Refresh();
        _rightCharacter.SetSprite(select);
    }

    public void RefreshCharacter()
    {
        _leftCharacter.Refresh();
        _rightCharacter.Refresh();
    }

    /// <summary>
    /// Resets the round: a fresh queue, hit count 0, gauge at half, no hug, devil or gold state,
    /// and speed tier 0.
    /// </summary>
    void Init(bool first = false)
    {
        // Total 리스트 만들기.
        SetTotalList();
        // The queue is drawn only on a real round start; the call from Start skips it.
        if (!first)
        {
            SetBlock(_listTotalBlock);
        }

        _leftCharacter.Refresh();
        _rightCharacter.Refresh();
        gameStart = true;
        // 천사 합체중.
        hug = false;
        // 악마 연타중.
        devilCrush = false;
        _listGoldBlock.Clear();

        _currentHitCount = 0;
        _countLabel.text = _currentHitCount.ToString();

        revive = false;

        // Init FillWater.
        _gaugeBar.fillAmount = 0.5f;

        _currentHitIndex = 0;
        // RandomRange(0,2) returns 0 or 1, so the second background is shown in about half of the
        // rounds.
        _BG02.SetActive(Random.RandomRange(0,2) == 0 ? false : true);
    }

    /// <summary>
    /// Like Init, but it keeps _currentHitCount and its label and always redraws the blocks; the
    /// tier goes back to 0 until the next hit picks it again.
    /// </summary>
    void InitRevive()
    {
        SetTotalList();
        SetBlock(_listTotalBlock);

        _leftCharacter.Refresh();
        _rightCharacter.Refresh();
        gameStart = true;
        hug = false;
        _listGoldBlock.Clear();
        devilCrush = false;

        // Init FillWater.
        _gaugeBar.fillAmount = 0.5f;

        _currentHitIndex = 0;
    }

    /// <summary>
    /// Gauge draining runs only during a round, while the shop tick runs on every screen.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _exitPopup.SetActive(true);
        }

        if (gameStart)
        {
            UpdateGauge();
        }

        _curTime += Time.deltaTime;
        // Resetting to 0 discards any overshoot, so a slow frame does not cause two ticks.
        if (_curTime >= _tickFrame)
        {
            _curTime = 0.0f;
            for (int i = 0; i < _shopPanel._arrShop.Length; ++i)
            {
                // Items become usable only once the best score reaches their threshold; below it
                // they stay locked and their countdown is frozen.
                if (_shopPanel._arrShop[i]._unLockBestScore <= _bestCount)
                {
                    _shopPanel._arrShop[i]._frontLock.SetActive(false);
                    _shopPanel._arrShop[i]._playMovie.SetActive(false);
                    _shopPanel._arrShop[i]._waitTime.gameObject.SetActive(false);
                    // A claimable item keeps writing its full cooldown as the stored value, so a
                    // restart shows it ready.
                    if (_shopPanel._arrShop[i]._unLock)
                    {
                        _shopPanel._arrShop[i].GetComponent<Button>().enabled = true;
                        _shopPanel._arrShop[i]._playMovie.SetActive(true);
                        PlayerPrefs.SetInt("ShopItemUnLock" + i.ToString(), 1);
                        PlayerPrefs.SetInt("ShopItem" + i.ToString(), _shopPanel._arrShop[i]._constSecond);
                    }
                    else
                    {
                        _shopPanel._arrShop[i].GetComponent<Button>().enabled = false;
                        // Counts down one second per tick; at 0 the item becomes claimable and its
                        // cooldown refills, otherwise the remainder is saved so it survives a
                        // restart.
                        _shopPanel._arrShop[i]._second--;
                        _shopPanel._arrShop[i]._waitTime.gameObject.SetActive(true);
                        _shopPanel._arrShop[i]._waitTime.text = GetTimeString(_shopPanel._arrShop[i]._second);
                        if (_shopPanel._arrShop[i]._second <= 0)
                        {
                            _shopPanel._arrShop[i]._unLock = true;
                            PlayerPrefs.SetInt("ShopItemUnLock" + i.ToString(), 1);
                            // 쿨타임 초기화.
                            _shopPanel._arrShop[i]._second = _shopPanel._arrShop[i]._constSecond;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("ShopItem" + i.ToString(), _shopPanel._arrShop[i]._second);
                            PlayerPrefs.SetInt("ShopItemUnLock" + i.ToString(), 0);
                        }
                    }
                }
                else
                {
                    _shopPanel._arrShop[i].GetComponent<Button>().enabled = false;
                    _shopPanel._arrShop[i]._frontLock.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Formats seconds as h:mm:ss from one hour up, m:ss from one minute, and two digits below
    /// that.
    /// </summary>
    public string GetTimeString(int time)
    { 
        string timeStr = string.Empty;
        if (time >= 3600)
        {
            // Fields are hours, minutes and seconds. For example, 3725 gives "1:02:05".
            if (time % 60 < 10 && (time % 3600) / 60 < 10)
            {
                return string.Format("{0}:0{1}:0{2}", time / 3600, (time % 3600) / 60, time % 60);
            }
            else if ((time % 3600) / 60 < 10)
            {
                return string.Format("{0}:0{1}:{2}", time / 3600, (time % 3600) / 60, time % 60);
            }
            else if (time % 60 < 10)
            {
                return string.Format("{0}:{1}:0{2}", time / 3600, (time % 3600) / 60, time % 60);
            }
            return string.Format("{0}:{1}:{2}", time / 3600, (time % 3600) / 60, time % 60);
        }
        else if (time >= 60)
        {
            // In this branch time/3600 is 0, so the values are plain minutes and seconds: 125
            // gives "2:05".
            if ((time - (time / 3600)) % 60 < 10)
            {
                return string.Format("{0}:0{1}", (time - (time / 3600)) / 60, (time - (time / 3600)) % 60);
            }
            return string.Format("{0}:{1}", (time - (time / 3600)) / 60, (time - (time / 3600)) % 60);
        }
        else
        {
            // Below a minute the value is padded to two digits, so 7 gives "07".
            if (time < 10)
            {
                timeStr = string.Format("0{0}", time);
            }
            else
            {
                timeStr = string.Format("{0}", time);
            }
        }
        return timeStr;
    }

    /// <summary>
    /// Grants the item's heart reward, then relocks it and restarts its cooldown, which the shop
    /// tick counts down afterwards.
    /// </summary>
    public void OnFreeGift(int index)
    {
        if (index == 0)
        {
            _adMobShow.ShowBanner();
        }
        else if (index == 1)
        {
            _adMobShow.ShowBanner();
        }
        else if (index == 2)
        {
            _adMobShow.ShowBanner();
        }
        else if (index == 3)
        {
            _adMobShow.ShowBanner();
        }
        else if (index == 4)
        {
            _adMobShow.ShowBanner();
        }
        // Hearts are saved at once and shown in both the main label and the collection panel.
        _heartCount += _shopPanel._arrShop[index]._getHeartCount;
        PlayerPrefs.SetInt("_heartCount", _heartCount);
        _heartCountLabel.text = _heartCount.ToString();
        _collectionPanel.heartCount.text = _heartCount.ToString();
        _shopPanel._arrShop[index]._unLock = false;
        _shopPanel._arrShop[index]._second = _shopPanel._arrShop[index]._constSecond;
    }

    /// <summary>
    /// Drains the gauge at the current tier's rate per second: from the starting 0.5 at 0.1 per
    /// second it empties in 5 seconds.
    /// </summary>
    void UpdateGauge()
    {
        _gaugeBar.fillAmount -= _listGameTimer[_currentHitIndex].downSpeed * Time.deltaTime;
        _gaugeBar.fillAmount = Mathf.Max(0.0f, _gaugeBar.fillAmount);
        // The clamp makes this an exact check; OnGameOver clears gameStart, so it fires once per
        // round.
        if (_gaugeBar.fillAmount <= 0.0f)
        {
            OnGameOver();
        }
    }

    /// <summary>
    /// The count is raised before the tier is chosen, and the tier before the refill, so the refill
    /// uses the tier for the new count.
    /// </summary>
    void AddHitCount()
    {
        _currentHitCount++;
        _countLabel.text = _currentHitCount.ToString();

        RefreshHitIndex(_currentHitCount);

        AddTime();
    }

    void AddTime()
    {
        // The gain is added once per tap. Values are capped at 1 but not floored.
        float fill = _gaugeBar.fillAmount + _listGameTimer[_currentHitIndex].addTime;
        _gaugeBar.fillAmount = fill >= 1.0f ? 1.0f : fill;

        _tweenCountLabel.DORestart();
        _tweenGaugeBar.DORestart();
    }


    /// <summary>
    /// Toggles both characters; because Start activates exactly one, this swaps which one is shown.
    /// It also ends the hug lock.
    /// </summary>
    public void SwitchCharacter()
    {
        _leftCharacter.gameObject.SetActive(!_leftCharacter.gameObject.activeInHierarchy);
        _rightCharacter.gameObject.SetActive(!_rightCharacter.gameObject.activeInHierarchy);
        hug = false;
    }

    /// <summary>
    /// Shows in-game controls, then either continues a revived round or starts a new one.
    /// </summary>
    public void OnGameStart()
    {
        _ingameBtnObject.SetActive(true);
        _startBtnObject.SetActive(false);
        _endObject.SetActive(false);
        if (revive)
        {
            InitRevive();
        }
        else
        {
            Init();
        }
    }

    /// <summary>
    /// Stops the round, picks the end screen, plays death animations and records scores; the best
    /// score is updated last, so the end-screen test uses the previous best.
    /// </summary>
    public void OnGameOver()
    {
        // Sound Play.
        SoundPlayManager.instance.PlayGameOver();

        gameStart = false;
        _ingameBtnObject.SetActive(false);
        _endObject.SetActive(true);

        // 리바이브는 경우.
        if (revive)
        {
            _endState.GameEnd(false);
            revive = false;
        }
        else
        {
            // The flag passed to GameEnd is true only when the count lies strictly between half
            // the best and the best: with best 40, counts 21 to 39.
            int halfBest = _bestCount / 2;
            if (_currentHitCount > halfBest && _currentHitCount < _bestCount)
            {
                _endState.GameEnd(true);
            }
            else
            {
                _endState.GameEnd(false);
            }
        }

        if (_leftCharacter.gameObject.activeInHierarchy)
        {
            _leftCharacter.OnDie();
        }
        if (_rightCharacter.gameObject.activeInHierarchy)
        {
            _rightCharacter.OnDie();
        }

        _collectionPanel.RefreshCharBestScore(selectCharacter, _currentHitCount);

        // Only a strictly higher count replaces and saves the best score.
        if (_bestCount < _currentHitCount)
        {
            _bestCount = _currentHitCount;
            PlayerPrefs.SetInt("_bestCount", _bestCount);
            _bestCountLabel.text = string.Format("BEST {0}", _bestCount);
        }
    }

    /// <summary>
    /// Called by name through Invoke in OnHug, so renaming it stops the second coin tween.
    /// </summary>
    public void DoubleCoin()
    {
        _em.OnTweenCoin();
    }

    /// <summary>
    /// A hug succeeds only on an angel front block and refills the gauge without raising the hit
    /// count; it then locks further input until SwitchCharacter or the next round.
    /// </summary>
    public void OnHug()
    {
        if (hug)
            return;

        hug = true;

        if (_block[0].curState == BlockState.Angel)
        {
            RefreshBlock();
            // Uses the current tier's rise amount, just as a counted hit does.
            AddTime();
            _em.OnAngelPung();
            // 악마를 쳐부수고 천사를 합체하면 코인 2배!!
            if (devilCrush)
            {
                devilCrush = false;
                _em.OnTweenCoin();
                // The second tween runs 0.05 seconds later, so the two coin animations do not
                // overlap.
                Invoke("DoubleCoin", 0.05f);
            }
            else
            {
                _em.OnTweenCoin();
            }

            if (_leftCharacter.gameObject.activeInHierarchy)
            {
                _leftCharacter.OnHug();
            }
            if (_rightCharacter.gameObject.activeInHierarchy)
            {
                _rightCharacter.OnHug();
            }
        }
        else
        {
            // A hug on anything but an angel ends the round.
            OnGameOver();
        }
    }

    /// <summary>
    /// Adds a positive or negative count, saves it and refreshes only the main label.
    /// </summary>
    public void AddHeartCount(int count)
    {
        _heartCount += count;
        PlayerPrefs.SetInt("_heartCount", _heartCount);
        _heartCountLabel.text = _heartCount.ToString();
    }

    /// <summary>
    /// Striking an angel ends the round; any other front block counts a hit, refills the gauge and
    /// then follows the devil, gold or normal path.
    /// </summary>
    public void OnHit()
    {
        if (hug)
            return;
        if (_block[0].curState != BlockState.Angel)
        {
            // Cleared before the branch, so only a devil hit sets it again for the next hug.
            devilCrush = false;
            AddHitCount();
            if (_block[0].curState == BlockState.Devil)
            {
                // After a devil is hit, the front slot becomes a random state in 2..6 and the tail
                // slot becomes a Devil. The whole board is then redrawn from the list without
                // rotating it.
                _listTotalBlock[0] = (BlockState)Random.RandomRange(2, 7);
                _listTotalBlock[_listTotalBlock.Count - 1] = BlockState.Devil;

                _em.OnDevilPung();
                RefreshDevil();
                devilCrush = true;
                // Devil and normal hits advance fever; gold hits do not.
                SetFeverCount();
            }
            else if (_block[0].curState == BlockState.Gold)
            {
                // Gold blocks give coins and rotate the queue without touching the fever count.
                _em.OnGoldPung();
                _em.OnTweenCoin();
                RefreshBlock();
            }
            else
            {
                SetFeverCount();
                if (_leftCharacter.gameObject.activeInHierarchy)
                {
                    // The burst shows on the side opposite the active character and uses the front
                    // state as it is after any fever conversion, before the queue rotates.
                    _em.OnRightPung(_listTotalBlock[0]);
                }
                if (_rightCharacter.gameObject.activeInHierarchy)
                {
                    _em.OnLeftPung(_listTotalBlock[0]);
                }
                RefreshBlock();
            }

            if (_leftCharacter.gameObject.activeInHierarchy)
            {
                _em.OnLeftHit();
                _leftCharacter.OnAttack();
            }
            if (_rightCharacter.gameObject.activeInHierarchy)
            {
                _em.OnRightHit();
                _rightCharacter.OnAttack();
            }
        }
        else
        {
            OnGameOver();
        }
    }

    // 악마 경우만 전단위 셋을 이용해 보드를 모두 새로 만든다.
    void RefreshDevil()
    {
        SetBlock(_listTotalBlock);
    }

    /// <summary>
    /// Rotates the queue by one: with no saved gold states, [A,B,C] becomes [B,C,A]; otherwise the
    /// front is dropped and the next saved state is appended at the tail.
    /// </summary>
    void RefreshBlock()
    {
        if (_listGoldBlock.Count > 0)
        {
            // List.Remove deletes the first equal element, and the front value is that first
            // match, so this removes index 0.
            _listTotalBlock.Remove(_listTotalBlock[0]);
            _listTotalBlock.Add(_listGoldBlock[0]);
            _listGoldBlock.Remove(_listGoldBlock[0]);
        }
        else
        {
            _listTotalBlock.Add(_listTotalBlock[0]);
            _listTotalBlock.Remove(_listTotalBlock[0]);
        }

        SetBlock(_listTotalBlock);
    }

    /// <summary>
    /// Copies the first _block.Length entries of _listTotalBlock into the slots; the queue must
    /// hold at least that many.
    /// </summary>
    void SetBlock(List<BlockState> list)
    {
        for (int i = 0; i < _block.Length; i++)
        {
            _block[i].SetState(_listTotalBlock[i]);
        }
    }

    /// <summary>
    /// Builds a 200-entry queue: ten draws, with replacement, among ten 20-value rows, each
    /// appending its row in order.
    /// </summary>
    void SetTotalList()
    {
        GameDataManager gdm = GameDataManager.instance;
        // Requires random-data rows 0..9 with 20 numbers each; each value is narrowed to a byte.
        for (int i = 0; i < _random01.Length; ++i)
        {
            _random01[i] = (byte)gdm.GetRandomData(0)._number[i];
        }
        for (int i = 0; i < _random02.Length; ++i)
        {
            _random02[i] = (byte)gdm.GetRandomData(1)._number[i];
        }
        for (int i = 0; i < _random03.Length; ++i)
        {
            _random03[i] = (byte)gdm.GetRandomData(2)._number[i];
        }
        for (int i = 0; i < _random04.Length; ++i)
        {
            _random04[i] = (byte)gdm.GetRandomData(3)._number[i];
        }
        for (int i = 0; i < _random05.Length; ++i)
        {
            _random05[i] = (byte)gdm.GetRandomData(4)._number[i];
        }
        for (int i = 0; i < _random06.Length; ++i)
        {
            _random06[i] = (byte)gdm.GetRandomData(5)._number[i];
        }
        for (int i = 0; i < _random07.Length; ++i)
        {
            _random07[i] = (byte)gdm.GetRandomData(6)._number[i];
        }
        for (int i = 0; i < _random08.Length; ++i)
        {
            _random08[i] = (byte)gdm.GetRandomData(7)._number[i];
        }
        for (int i = 0; i < _random09.Length; ++i)
        {
            _random09[i] = (byte)gdm.GetRandomData(8)._number[i];
        }
        for (int i = 0; i < _random10.Length; ++i)
        {
            _random10[i] = (byte)gdm.GetRandomData(9)._number[i];
        }

        int index = 0;
        int random = 0;
        _listTotalBlock.Clear();
        // index rises before each draw, so the loop makes exactly ten draws, and a row may be
        // chosen more than once.
        while (index < 10)
        {
            index++;
            random = Random.RandomRange(0, 10);
            switch (random)
            {
                case 0:
                    {
                        for (int i = 0; i < _random01.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random01[i]);
                        }
                    }
                    break;
                case 1:
                    {
                        for (int i = 0; i < _random02.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random02[i]);
                        }
                    }
                    break;
                case 2:
                    {
                        for (int i = 0; i < _random03.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random03[i]);
                        }
                    }
                    break;
                case 3:
                    {
                        for (int i = 0; i < _random04.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random04[i]);
                        }
                    }
                    break;
                case 4:
                    {
                        for (int i = 0; i < _random05.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random05[i]);
                        }
                    }
                    break;
                case 5:
                    {
                        for (int i = 0; i < _random06.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random06[i]);
                        }
                    }
                    break;
                case 6:
                    {
                        for (int i = 0; i < _random07.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random07[i]);
                        }
                    }
                    break;
                case 7:
                    {
                        for (int i = 0; i < _random08.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random08[i]);
                        }
                    }
                    break;
                case 8:
                    {
                        for (int i = 0; i < _random09.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random09[i]);
                        }
                    }
                    break;
                case 9:
                    {
                        for (int i = 0; i < _random10.Length; ++i)
                        {
                            _listTotalBlock.Add((BlockState)_random10[i]);
                        }
                    }
                    break;
            }
        }
    }

	// 연타 속도
	void InitHitTimer()
	{
		// One tier per gauge speed row, in row order; RefreshHitIndex depends on that order when
		// it scans thresholds.
		GameDataManager gdm = GameDataManager.instance;
		for (int i = 0;i < gdm.GetGaugeSpeedDataMaxCount();i++)
		{
			GameTimer gameTimer = new GameTimer();
			gameTimer.hitCount = gdm.GetGaugeSpeedData(i).currentHitCount;
			gameTimer.downSpeed = gdm.GetGaugeSpeedData(i).down;
			gameTimer.addTime = gdm.GetGaugeSpeedData(i).up;
			_listGameTimer.Add(gameTimer);
		}
	}

    // 게임 타이머 수치 조절(운영할 동안)
    void RefreshHitIndex(int currentCount)
    {
		// Picks the first tier whose threshold is at least the count, or else the last tier: with
		// thresholds 10, 20, 30, a count of 15 gives tier 1 and 35 gives tier 2.
		for(int i=0;i < _listGameTimer.Count;i++)
		{
			if(_listGameTimer[i].hitCount >= currentCount)
			{
				_currentHitIndex = i;
				return;
			}
				if(_listGameTimer.Count-1 == i)
				{
					_currentHitIndex = i;
					return;
				}
		}

		// Reached only when there are no tiers.
		_currentHitIndex = 0;
    }

    /// <summary>
    /// Opens the collection with fresh scores and ranks and hides the revive prompt.
    /// </summary>
    public void OnCollection()
    {
        SoundPlayManager.instance.PlayUIButton();
        _collectionPanel.gameObject.SetActive(true);
        _collectionPanel.OnRefresh(true, _bestCount, selectCharacter, _heartCount);
        _collectionPanel.OnRefreshRank();

        _endState._revive.SetActive(false);
    }

    /// <summary>
    /// Counts a qualifying hit; on reaching the threshold it resets and turns the first 30
    /// non-angel entries to gold, saving all 30 originals, angels included, so RefreshBlock can
    /// return them in order.
    /// </summary>
    void SetFeverCount()
    {
        _feverCount++;

        if (_feverCount >= constFeverCount)
        {
            // Sound Play.
            SoundPlayManager.instance.PlayFever();

            _feverCount = 0;

            _feverEffect.SetActive(true);
            // Angels keep their place, but their state is still queued, so the queue stays aligned
            // with the 30 entries.
            for (int i = 0; i < 30; ++i)
            {
                if (_listTotalBlock[i] != BlockState.Angel)
                {
                    _listGoldBlock.Add(_listTotalBlock[i]);
                    _listTotalBlock[i] = BlockState.Gold;
                }
                else
                {
                    _listGoldBlock.Add(_listTotalBlock[i]);
                }
            }

            SetBlock(_listTotalBlock);
        }

        // Saved on every call, including the reset to 0.
        PlayerPrefs.SetInt("_feverCount", _feverCount);
    }

    /// <summary>
    /// PlayerPrefs are written to disk before the process is killed, so unsaved values are not
    /// lost.
    /// </summary>
    public void ExitPopupYes()
    {
        PlayerPrefs.Save();
        System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        currentProcess.Kill();
    }

    public void ExitPopupNo()
    {
        // Sound Play.
        SoundPlayManager.instance.PlayUIButton();
        _exitPopup.SetActive(false);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        string message = Application.systemLanguage.ToString();
    }

    // other ----------------------------------------------------------------------------------------------

    // Cheat.
    public void CheatFever()
    {
        // Not saved until the next SetFeverCount call, which will then trigger fever if the
        // threshold is within reach.
        _feverCount += 300;
    }

    public void CheatHeartUp()
    {
        _heartCount += 1000;
        PlayerPrefs.SetInt("_heartCount", _heartCount);
        heartCountLabel.text = heartCount.ToString();
    }

    public void CheatHit100()
    {
        // The label and speed tier update only on the next hit, but game over uses the raised
        // count for scoring.
        _currentHitCount += 100;
    }

    public void CheatBest100()
    {
        // Saved and shown at once, so shop items whose thresholds it passes unlock on the next
        // tick.
        _bestCount += 100;
        PlayerPrefs.SetInt("_bestCount", _bestCount);
        _bestCountLabel.text = string.Format("BEST {0}", _bestCount);
    }

    public void OnSystemPopup()
    {
        SoundPlayManager.instance.PlayUIButton();
        _systemPopup.SetActive(true);
    }

    /// <summary>
    /// Forwards the rank strings to the collection panel unchanged.
    /// </summary>
    public void RefreshRank(string best, string total)
    {
        _collectionPanel.RefreshRank(best, total);
    } 
}
