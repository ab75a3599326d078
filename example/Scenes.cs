// The scenes "Cover" and "MainGame", built in code as their scene files would hold them: objects with
// readable names, the game's components, and every serialized field the scripts use (private ones set
// through reflection, as Unity's serializer does). Sprites are placeholders named by what they show.
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, object by object. Top-level objects are created inactive and
/// activated only after every field is set. In Unity, a component on an inactive object is not
/// awoken until the object is activated, so no script runs before its references are in place.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before SceneManager.LoadScene, since Program loads "Cover" by the name registered
    /// here.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Cover", BuildCover);
        EngineHost.RegisterScene("MainGame", BuildMainGame);
    }

    static void BuildCover()
    {
        // Root stays inactive until Cover's panel_logo is assigned below.
        GameObject root = Obj("Cover", null, false);
        // The logo panel is created inactive, so it stays hidden even after the root is activated.
        GameObject logo = Obj("panel_logo", root.transform, false);
        Picture("companyLogo", logo.transform, "company logo");
        root.AddComponent<Cover>().panel_logo = logo;
        root.SetActive(true);
    }

    /// <summary>
    /// Children under the Canvas are created active by default, but they stay inactive in the
    /// hierarchy until the canvas root is switched on at the end. The shop, collection and system
    /// panels and the fever effect are exceptions and start hidden.
    /// </summary>
    static void BuildMainGame()
    {
        GameObject data = Obj("GameDataManager", null, false);
        data.AddComponent<GameDataManager>();

        GameObject sound = Obj("SoundPlayManager", null, false);
        SoundPlayManager spm = sound.AddComponent<SoundPlayManager>();
        // _clip and _source are public fields, so they are assigned directly. Private serialized
        // fields go through Set instead.
        spm._clip = new[] { new AudioClip("hit", 0.2f), new AudioClip("hug", 0.5f), new AudioClip("game over", 1.5f), new AudioClip("fever", 1.0f), new AudioClip("ad", 0.5f) };
        spm._source = new[] { sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>() };

        GameObject music = Obj("BGMPlayer", null, false);
        BGMPlayer bgm = music.AddComponent<BGMPlayer>();
        Set(bgm, "_source", music.AddComponent<AudioSource>(), "_mainBGM", new AudioClip("main bgm", 60));

        // The ad component is added only when GameManager is wired, but the object is made here so
        // it is among the roots activated at the end.
        GameObject admob = Obj("AdmobRewardManager", null, false);
        GameObject canvas = Obj("Canvas", null, false);
        Transform c = canvas.transform;
        GameManager gm = canvas.AddComponent<GameManager>();

        Picture("BG01", c, "background 1");
        GameObject bg02 = Picture("BG02", c, "background 2").gameObject;
        Text best = Label("best", c);
        Image heartIcon = Picture("heartIcon", c, "heart");
        heartIcon.gameObject.AddComponent<HeartBlink>();
        // This one tween on the heart icon is passed to every coin as _lastCoin, so all coins
        // share it.
        DOTweenAnimation lastCoin = heartIcon.gameObject.AddComponent<DOTweenAnimation>();
        Text hearts = Label("hearts", c);
        Text count = Label("count", c);
        count.gameObject.AddComponent<BetterOutline>();
        DOTweenAnimation countTween = count.gameObject.AddComponent<DOTweenAnimation>();
        // The gauge has no sprite, so Program's show command prints it as a fill, such as "fill
        // 0.50" for a fillAmount of one half.
        Image gauge = Add<Image>("gauge", c);
        DOTweenAnimation gaugeTween = gauge.gameObject.AddComponent<DOTweenAnimation>();

        // Indexed by BlockState value, with slot 0 left empty because the enum starts at 1. For
        // example, Angel is 5 and picks "angel", and Normal2 is 3 and picks "block 2".
        Sprite[] states = { null, Sprite("devil"), Sprite("block 1"), Sprite("block 2"), Sprite("block 3"), Sprite("angel"), Sprite("gold") };
        Sprite hitSprite = Sprite("hit");
        // Eight board blocks, block0 to block7, handed to GameManager as _block.
        Transform board = Obj("board", c).transform;
        var blocks = new Block[8];
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i] = MakeBlock("block" + i, board, states, hitSprite);
        }

        Character left = MakeCharacter("leftCharacter", c);
        Character right = MakeCharacter("rightCharacter", c);
        GameObject fever = Picture("feverEffect", c, "fever").gameObject;
        fever.AddComponent<AutoRotate>().speed = new Vector3(0, 0, 90);
        fever.SetActive(false);

        GameObject effects = Obj("effects", c);
        EffectManager em = effects.AddComponent<EffectManager>();
        // These two pools are private and typed PungBlock. Pool returns the PungBlock component
        // that it adds to each pooled object.
        Set(em, "_leftPung", Pool<PungBlock>("leftPung", 3, effects.transform, states, hitSprite),
            "_rightPung", Pool<PungBlock>("rightPung", 3, effects.transform, states, hitSprite));
        // The Block pools hold the same kind of objects as the PungBlock pools, but return their
        // Block components.
        em._devilPung = Pool<Block>("devilPung", 2, effects.transform, states, hitSprite);
        em._angelPung = Pool<Block>("angelPung", 2, effects.transform, states, hitSprite);
        em._goldPung = Pool<Block>("goldPung", 2, effects.transform, states, hitSprite);
        em._leftHit = Pool<Block>("leftHit", 2, effects.transform, states, hitSprite);
        em._rightHit = Pool<Block>("rightHit", 2, effects.transform, states, hitSprite);
        // Five coins worth 1 each, plus single coins worth 30, 40 and 50.
        em._tweenCoin = new TweenCoin[5];
        for (int i = 0; i < em._tweenCoin.Length; i++)
        {
            em._tweenCoin[i] = MakeCoin("coin" + i, effects.transform, 1, gm, lastCoin);
        }
        em._tweenCoin30 = MakeCoin("coin30", effects.transform, 30, gm, lastCoin);
        em._tweenCoin40 = MakeCoin("coin40", effects.transform, 40, gm, lastCoin);
        em._tweenCoin50 = MakeCoin("coin50", effects.transform, 50, gm, lastCoin);

        GameObject start = Obj("start", c);
        // The retry button on the end screen calls the same OnGameStart.
        Button("startButton", start.transform, gm.OnGameStart).gameObject.AddComponent<ButtonBlink>();
        GameObject ingame = Obj("ingame", c);
        Picture("hit", ingame.transform, "hit area").gameObject.AddComponent<TouchHit>();
        Picture("hug", ingame.transform, "hug area").gameObject.AddComponent<TouchHug>();
        Button("switch", ingame.transform, gm.SwitchCharacter);

        GameObject end = Obj("end", c);
        EndState endState = end.AddComponent<EndState>();
        // The icon, play icon and count label are children of the gift button, so hiding _freeGift
        // hides them too.
        endState._freeGift = Button("freeGift", end.transform, endState.OnFreeGift).gameObject;
        endState._freeGiftIcon = Picture("freeGiftIcon", endState._freeGift.transform, "movie play");
        endState._freeGiftPlayIcon = Picture("freeGiftPlay", endState._freeGift.transform, "play").gameObject;
        endState._addCountLabel = Label("addCount", endState._freeGift.transform);
        endState._giftBox = Sprite("gift box");
        // _moviePlay is the same sprite object the icon starts with.
        endState._moviePlay = endState._freeGiftIcon.sprite;
        endState._revive = Button("revive", end.transform, endState.OnRevive).gameObject;
        endState._button = Obj("buttons", end.transform);
        Button("retry", endState._button.transform, gm.OnGameStart);
        endState._charData = Obj("charData", end.transform);
        endState._setting = Obj("setting", end.transform);

        // Starts hidden; the shop menu buttons below activate it.
        GameObject shop = Obj("shopPanel", c, false);
        ShopPanel shopPanel = shop.AddComponent<ShopPanel>();
        int[] cooldowns = { 300, 600, 900, 1200, 1800 };
        int[] unlockScores = { 0, 0, 20, 50, 100 };
        shopPanel._arrShop = new ShopItem[5];
        for (int i = 0; i < shopPanel._arrShop.Length; i++)
        {
            // C# shares one for-loop variable across all iterations. Without this copy, every
            // lambda would see i after the loop, 5, and call OnFreeGift(5).
            int index = i;
            ShopItem item = Button("shopItem" + i, shop.transform, () => gm.OnFreeGift(index)).gameObject.AddComponent<ShopItem>();
            item._constSecond = cooldowns[i];
            // For example, item 0 gives 10 hearts and item 4 gives 50.
            item._getHeartCount = 10 * (i + 1);
            item._unLockBestScore = unlockScores[i];
            item._frontLock = Picture("shopLock" + i, item.transform, "lock").gameObject;
            item._playMovie = Picture("shopPlay" + i, item.transform, "play").gameObject;
            item._waitTime = Label("shopWait" + i, item.transform);
            shopPanel._arrShop[i] = item;
        }
        Button("shopBack", shop.transform, shopPanel.OnBack);

        GameObject collection = Obj("collectionPanel", c, false);
        CollectionPanel panel = collection.AddComponent<CollectionPanel>();
        panel.heartCount = Label("collectionHearts", collection.transform);
        panel.listCollection = new CollectionItem[4];
        for (int i = 0; i < panel.listCollection.Length; i++)
        {
            // The index is passed as a parameter, and the lambda in MakeCollectionItem captures
            // that parameter. So each item keeps its own number without a copy.
            panel.listCollection[i] = MakeCollectionItem(i, collection.transform, panel);
        }
        // For example, character 2 costs 300 hearts and unlocks at a best score of 50. Character 0
        // costs nothing.
        Set(panel, "_price", new[] { 0, 100, 300, 500 }, "_unLockBestScore", new[] { 0, 0, 50, 100 },
            "_bestRank", Label("bestRank", collection.transform), "_totalRank", Label("totalRank", collection.transform));
        // Back only deactivates the panel; it calls no script.
        Button("collectionBack", collection.transform, () => collection.SetActive(false));

        GameObject system = Obj("systemPopup", c, false);
        SystemPopup popup = system.AddComponent<SystemPopup>();
        Transform soundButton = Button("sound", system.transform, popup.OnSound).transform;
        popup._soundOff = Picture("soundOff", soundButton, "sound off").gameObject;
        Button("facebook", system.transform, popup.OnFacebook);
        Button("otherApp", system.transform, popup.OnSelmetro);
        Button("systemBack", system.transform, popup.OnBack);

        // The exit popup is created active, unlike the other popups.
        GameObject exit = Obj("exitPopup", c);
        Button("yes", exit.transform, gm.ExitPopupYes);
        Button("no", exit.transform, gm.ExitPopupNo);

        // Menu buttons: on the start screen, and on the end screen's character and setting groups.
        foreach (Transform menu in new[] { start.transform, endState._charData.transform })
        {
            Button("shop", menu, () => shop.SetActive(true));
            Button("collection", menu, gm.OnCollection);
        }
        foreach (Transform menu in new[] { start.transform, endState._setting.transform })
        {
            Button("settings", menu, gm.OnSystemPopup);
            // The leaderboard handler lives on the button's own object, so the button must exist
            // before its listener can be added.
            Button leader = Button("leaderboard", menu, null);
            leader.onClick.AddListener(leader.gameObject.AddComponent<GooglePlayManager>().ButtonGoToLeader);
        }
        GameObject cheats = Obj("cheats", c);
        Button("cheatFever", cheats.transform, gm.CheatFever);
        Button("cheatHeart", cheats.transform, gm.CheatHeartUp);
        Button("cheatHit", cheats.transform, gm.CheatHit100);
        Button("cheatBest", cheats.transform, gm.CheatBest100);

        // Every name must match a field of GameManager exactly. An unknown name makes GetField
        // return null, and SetValue then throws.
        Set(gm, "_leftCharacter", left, "_rightCharacter", right, "_em", em, "_ingameBtnObject", ingame,
            "_endObject", end, "_startBtnObject", start, "_exitPopup", exit, "_systemPopup", system,
            "_feverEffect", fever, "_endState", endState, "_countLabel", count, "_gaugeBar", gauge,
            "_tweenCountLabel", countTween, "_tweenGaugeBar", gaugeTween, "_heartCountLabel", hearts,
            "_bestCountLabel", best, "_collectionPanel", panel, "_shopPanel", shopPanel, "constFeverCount", 30);
        gm._bgm = bgm;
        gm._BG02 = bg02;
        gm._adMobShow = admob.AddComponent<AdmobRewardManager>();
        gm._block = blocks;

        // Roots are activated one by one in this order, so the data, sound, music and ad objects
        // are active before the Canvas and its GameManager.
        foreach (GameObject root in new[] { data, sound, music, admob, canvas })
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// Every block starts showing "block 1", and all blocks share the same state and hit sprite
    /// arrays.
    /// </summary>
    static Block MakeBlock(string name, Transform parent, Sprite[] states, Sprite hit)
    {
        Block block = Picture(name, parent, "block 1").gameObject.AddComponent<Block>();
        Set(block, "_stateSprites", states, "_hitSprite", hit);
        return block;
    }

    /// <summary>Inactive effect blocks whose tween hands them back to the pool when it ends.</summary>
    static T[] Pool<T>(string name, int size, Transform parent, Sprite[] states, Sprite hit) where T : Component
    {
        var pool = new T[size];
        for (int i = 0; i < size; i++)
        {
            Block block = MakeBlock(name + i, parent, states, hit);
            DOTweenAnimation tween = block.gameObject.AddComponent<DOTweenAnimation>();
            tween.duration = 0.3f;
            // Each pooled object also gets a PungBlock, whose OnComplate runs when the 0.3-second
            // tween ends.
            tween.onComplete.AddListener(block.gameObject.AddComponent<PungBlock>().OnComplate);
            block.gameObject.SetActive(false);
            // T must be Block or PungBlock, the two components each pooled object carries. Any
            // other type would fill the pool with nulls.
            pool[i] = block.GetComponent<T>();
        }
        return pool;
    }

    /// <summary>
    /// The coin starts inactive. When its 0.5-second tween ends, OnComplate runs with _addCoin as
    /// the coin's value.
    /// </summary>
    static TweenCoin MakeCoin(string name, Transform parent, int addCoin, GameManager gm, DOTweenAnimation lastCoin)
    {
        TweenCoin coin = Picture(name, parent, "coin").gameObject.AddComponent<TweenCoin>();
        coin._tween = coin.gameObject.AddComponent<DOTweenAnimation>();
        coin._tween.duration = 0.5f;
        coin._tween.onComplete.AddListener(coin.OnComplate);
        coin._lastCoin = lastCoin;
        coin._gm = gm;
        coin._addCoin = addCoin;
        coin.gameObject.SetActive(false);
        return coin;
    }

    /// <summary>
    /// Sets _idle, _attack, _hug and _die. Each array holds one sprite per character, in collection
    /// order. For example, SetSprite(2) and then an attack shows "character2 attack".
    /// </summary>
    static Character MakeCharacter(string name, Transform parent)
    {
        Character character = Add<Image>(name, parent).gameObject.AddComponent<Character>();
        foreach (string pose in new[] { "idle", "attack", "hug", "die" })
        {
            var sprites = new Sprite[4];
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i] = Sprite("character" + i + " " + pose);
            }
            Set(character, "_" + pose, sprites);
        }
        return character;
    }

    /// <summary>
    /// The price label sits under the lock, and the rank number under the rank plate, so each hides
    /// with its parent.
    /// </summary>
    static CollectionItem MakeCollectionItem(int i, Transform parent, CollectionPanel panel)
    {
        CollectionItem item = Button("character" + i, parent, () => panel.OnSelect(i)).gameObject.AddComponent<CollectionItem>();
        Transform t = item.transform;
        item._icon = Picture("icon" + i, t, "character" + i + " idle");
        item._name = Label("name" + i, t, "character " + i);
        item._score = Label("score" + i, t);
        item._select = Picture("selected" + i, t, "selected").gameObject;
        item._lock = Picture("lock" + i, t, "lock").gameObject;
        item._buyText = Label("price" + i, item._lock.transform);
        item._frontLock = Picture("frontLock" + i, t, "locked by best score").gameObject;
        item._rank01 = Picture("rank1st" + i, t, "rank 1").gameObject;
        item._rank02 = Picture("rank2nd" + i, t, "rank 2").gameObject;
        item._rank03 = Picture("rank3rd" + i, t, "rank 3").gameObject;
        item._rankBack = Picture("rankBack" + i, t, "rank back").gameObject;
        item._rankText = Label("rank" + i, item._rankBack.transform);
        return item;
    }

    /// <summary>
    /// Parenting with false keeps local position and scale. The active state is applied after
    /// parenting.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, string sprite)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = Sprite(sprite);
        return image;
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// Each call makes a new sprite, so two sprites made from the same name are different objects.
    /// </summary>
    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>Sets fields by name, private ones too: name, value, name, value...</summary>
    static void Set(object target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            // Pairs must come as name then value. An odd count fails on pairs[i + 1], and a value
            // of the wrong type makes SetValue throw. Private fields declared in a base class are
            // not found.
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
        }
    }
}
