/*
 * Plays the MainGame scene by taps and frame steps and checks the result on screen, in GameManager
 * and in PlayerPrefs. The helpers read the front block, labels and whether an object is shown, and
 * they play on until a wanted block is in front. The tests cover start, strikes and hugs, gauge
 * drain, fever, the end-screen gift and revive, the shop, the collection, settings, the back key,
 * the leaderboard, cheats and sound sources.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MainGameTests
{
    static GameManager Gm
    {
        get { return GameManager.instance; }
    }

    static BlockState Front
    {
        // Block 0 is in front; after a strike block 1 takes its place, as the strike test checks.
        get { return Gm._block[0].curState; }
    }

    /// <summary>The character in play, on whichever side.</summary>
    static Image Hero
    {
        // After a switch the left character is hidden, so the one Find still reaches is the one in
        // play.
        get { return Play.Find<Image>(Shown("leftCharacter") ? "leftCharacter" : "rightCharacter"); }
    }

    static string Label(string name)
    {
        return Play.Find<Text>(name).text;
    }

    static bool Shown(string name)
    {
        // An object counts as shown when GameObject.Find returns it, so hidden and removed objects
        // both read as not shown.
        return GameObject.Find(name) != null;
    }

    /// <summary>Plays on until the front block is what is wanted: angels hugged, others struck.</summary>
    static void PlayUntil(Func<BlockState, bool> wanted)
    {
        // At most 300 moves. Each angel in front is hugged and the character switched, and any
        // other block is struck, because a strike on an angel or a hug on anything else ends the
        // round.
        for (int i = 0; i < 300 && !wanted(Front); i++)
        {
            if (Front == BlockState.Angel)
            {
                Play.Tap("hug");
                Play.Tap("switch");
            }
            else
            {
                Play.Tap("hit");
            }
        }
        Assert.True(wanted(Front));
    }

    static bool Ordinary(BlockState state)
    {
        // The three ordinary blocks, drawn as block 1 to block 3; this relies on Normal1 to
        // Normal3 being consecutive in BlockState.
        return state >= BlockState.Normal1 && state <= BlockState.Normal3;
    }

    /// <summary>Runs frames until the round has ended and the end screen shows.</summary>
    static void UntilGameOver()
    {
        // Capped at 3000 frames; the caller's asserts fail if the end screen has not shown by
        // then.
        for (int i = 0; i < 3000 && !Shown("end"); i++)
        {
            Play.Step();
        }
    }

    /// <summary>Strikes until the count reaches hits.</summary>
    static void Score(int hits)
    {
        // Each pass brings a non-angel to the front and strikes it, adding one to the count, so
        // the loop stops at exactly hits.
        while (int.Parse(Label("count")) < hits)
        {
            PlayUntil(state => state != BlockState.Angel);
            Play.Tap("hit");
        }
    }

    /// <summary>Scores, then ends the round with a wrong hug.</summary>
    static void ScoreAndEnd(int hits)
    {
        Score(hits);
        PlayUntil(state => state != BlockState.Angel);
        Play.Tap("hug");
    }

    [Fact]
    public void GameStartShowsSavedStateAndTheBoard()
    {
        // Sound 1 is the muted setting, so the music starts at volume 0; the settings test sees
        // the same from the other side.
        string log = Play.Log(() => Play.Load("MainGame", ("_bestCount", 12), ("_heartCount", 34), ("selectCharacter", 1), ("Sound", 1)));
        Assert.Equal(4, GameDataManager.instance.GetGaugeSpeedDataMaxCount());
        Assert.Null(GameDataManager.instance.GetRandomData(10));
        Assert.Equal("BEST 12", Label("best"));
        Assert.Equal("34", Label("hearts"));
        Assert.Equal("character1 idle", Play.Find<Image>("leftCharacter").sprite.name);
        Assert.Contains("play main bgm (volume 0)", log);
        Assert.False(Shown("ingame"));
        Play.Tap("startButton");
        foreach (Block block in Gm._block)
        {
            Assert.InRange((int)block.curState, 1, 5);
            // Maps state number to sprite: 1 is devil, 2 to 4 are block 1 to block 3, and 5 is
            // angel; index 0 is never reached because every state here is 1 to 5.
            Assert.Equal(new[] { null, "devil", "block 1", "block 2", "block 3", "angel" }[(int)block.curState], block.GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void HitCountsMovesTheBoardFillsTheGaugeAndPlaysABurst()
    {
        Play.Load("MainGame");
        Play.Tap("startButton");
        PlayUntil(Ordinary);
        string count = Label("count");
        BlockState next = Gm._block[1].curState;
        float gauge = Play.Find<Image>("gauge").fillAmount;
        // PointerDown and two frames are used instead of a tap, so the gauge is read after a known
        // time.
        EngineHost.PointerDown(GameObject.Find("hit"));
        EngineHost.Step(2 * Play.Frame);
        Assert.Equal((int.Parse(count) + 1).ToString(), Label("count"));
        Assert.Equal(next, Front);
        // The strike adds 0.05 and one frame of drain at 0.2 per second comes off: a gauge of 0.5
        // reads 0.55 - 0.2 × Play.Frame, to four places.
        Assert.Equal(gauge + 0.05f - 0.2f * Play.Frame, Play.Find<Image>("gauge").fillAmount, 4);
        // With the character on the left, the burst shows on the right and the hit mark on the
        // left; within 0.4 s both are gone and the sprite is idle again.
        Assert.True(Shown("rightPung0") && Shown("leftHit0"));
        Assert.Equal("character0 attack", Play.Find<Image>("leftCharacter").sprite.name);
        Play.Step(0.4f);
        Assert.False(Shown("rightPung0") || Shown("leftHit0"));
        Assert.Equal("character0 idle", Play.Find<Image>("leftCharacter").sprite.name);

        PlayUntil(state => state == BlockState.Angel);
        Play.Tap("hit");
        // Striking an angel ends the round at once, with the die sprite.
        Assert.True(Shown("end"));
        Assert.Equal("character0 die", Play.Find<Image>("leftCharacter").sprite.name);
    }

    [Fact]
    public void HugPaysAHeartTwoAfterADevilAndEndsTheRoundOnAnythingElse()
    {
        Play.Load("MainGame");
        Play.Tap("startButton");
        PlayUntil(state => state == BlockState.Angel && !Gm.devilCrush);
        // The wait lets earlier payouts settle before the count is read; the hug's heart lands
        // within 0.6 s.
        Play.Step(0.6f);
        int hearts = Gm.heartCount;
        Play.Tap("hug");
        Assert.Equal("character0 hug", Hero.sprite.name);
        Play.Step(0.6f);
        Assert.Equal(hearts + 1, Gm.heartCount);
        Assert.Equal(Gm.heartCount.ToString(), Label("hearts"));
        Play.Tap("switch");

        // Up to 100 tries, striking a devil each time, until an angel is in front with devilCrush
        // set; hugging that angel pays two hearts instead of one.
        for (int i = 0; i < 100 && !(Front == BlockState.Angel && Gm.devilCrush); i++)
        {
            PlayUntil(state => state == BlockState.Devil);
            Play.Tap("hit");
        }
        Play.Step(0.6f);
        hearts = Gm.heartCount;
        Play.Tap("hug");
        Play.Step(0.6f);
        Assert.Equal(hearts + 2, Gm.heartCount);

        Play.Tap("switch");
        PlayUntil(state => state != BlockState.Angel);
        Play.Tap("hug");
        Assert.True(Shown("end"));
    }

    [Fact]
    public void GaugeDrainsToGameOverKeepsTheBestAndOpensTheEndScreen()
    {
        Play.Load("MainGame", ("_bestCount", 2));
        Play.Tap("startButton");
        PlayUntil(Ordinary);
        // One second of drain alone does not end the round.
        Play.Step(1);
        Assert.False(Shown("end"));
        Score(3);
        UntilGameOver();
        Assert.False(Gm.gameStart);
        Assert.Equal(0f, Play.Find<Image>("gauge").fillAmount);
        // Scoring 3 against a saved best of 2 makes 3 both the shown and the stored best.
        Assert.Equal("BEST 3", Label("best"));
        Assert.Equal(3, PlayerPrefs.GetInt("_bestCount", 0));
        // The end screen builds in steps: nothing at game over, the free gift by 0.55 s, the retry
        // button by 1.05 s.
        Assert.False(Shown("freeGift") || Shown("buttons"));
        Play.Step(0.55f);
        Assert.True(Shown("freeGift"));
        Assert.False(Shown("buttons"));
        Play.Step(0.5f);
        Assert.True(Shown("retry"));
    }

    [Fact]
    public void FeverTurnsBlocksGoldThatPayAndThenRunOut()
    {
        // A saved fever count of 29 means the next strike starts fever.
        Play.Load("MainGame", ("_feverCount", 29));
        Play.Tap("startButton");
        PlayUntil(Ordinary);
        Assert.False(Shown("feverEffect"));
        string log = Play.Log(() => Play.Tap("hit"));
        Assert.Contains("play fever", log);
        Assert.True(Shown("feverEffect"));
        foreach (Block block in Gm._block)
        {
            Assert.Contains(block.curState, new[] { BlockState.Gold, BlockState.Angel });
        }
        // The struck block was the first of 30 turned gold: 29 more go before the board is as it was.
        bool paid = false;
        for (int i = 0; i < 29; i++)
        {
            if (Front == BlockState.Angel)
            {
                Play.Tap("hug");
                Play.Tap("switch");
            }
            else if (!paid)
            {
                // Only the first gold strike is checked for its one-heart payout, with waits on
                // both sides so that no other payout overlaps it.
                Play.Step(0.6f);
                int hearts = Gm.heartCount;
                Play.Tap("hit");
                Play.Step(0.6f);
                Assert.Equal(hearts + 1, Gm.heartCount);
                paid = true;
            }
            else
            {
                Play.Tap("hit");
            }
        }
        Assert.True(Gm.gameStart);
        foreach (Block block in Gm._block)
        {
            Assert.NotEqual(BlockState.Gold, block.curState);
        }
    }

    [Fact]
    public void EndScreenGiftCyclesAndReviveKeepsTheCount()
    {
        Play.Load("MainGame");
        // Hearts the end-screen gift pays by round: three ad rounds, a gift box, three rounds with
        // no gift, then 30 with an ad again as the seven-round cycle restarts.
        int[] pays = { 30, 40, 50, 50, 0, 0, 0, 30 };
        for (int round = 0; round < pays.Length; round++)
        {
            Play.Tap(round == 0 ? "startButton" : "retry");
            Play.Tap("hug");
            // The hug straight after starting ends each round, and 1.1 s lets the end screen
            // build.
            Play.Step(1.1f);
            Assert.True(pays[round] > 0 == Shown("freeGift"), "round " + round);
            if (pays[round] > 0)
            {
                Assert.Equal(round == 3 ? "gift box" : "movie play", Play.Find<Image>("freeGiftIcon").sprite.name);
                int hearts = Gm.heartCount;
                string log = Play.Log(() => Play.Tap("freeGift"));
                // Ad rounds show an ad before paying; the gift-box round pays without one.
                Assert.Equal(round != 3, log.Contains("ad shown"));
                Play.Step(0.6f);
                Assert.Equal(hearts + pays[round], Gm.heartCount);
            }
        }

        // A skipped ad pays nothing; the result is set back to Finished before the asserts, so
        // only this tap sees it.
        Advertisement.result = ShowResult.Skipped;
        Play.Tap("retry");
        Play.Tap("hug");
        Play.Step(1.1f);
        int before = Gm.heartCount;
        Play.Tap("freeGift");
        Play.Step(0.6f);
        Advertisement.result = ShowResult.Finished;
        Assert.Equal(before, Gm.heartCount);
        Assert.Equal(1, PlayerPrefs.GetInt("_freeGiftCount", 0));

        Play.Load("MainGame", ("_bestCount", 10));
        foreach (int hits in new[] { 5, 10, 6 })
        {
            Play.Tap(hits == 5 ? "startButton" : "retry");
            ScoreAndEnd(hits);
            Play.Step(1.1f);
            // Against a best of 10, revive is offered after 6 hits but not after 5 or 10.
            Assert.Equal(hits == 6, Shown("revive"));
        }
        Play.Tap("revive");
        Play.Tap("retry");
        Assert.True(Gm.gameStart);
        // Revive resumes the round at the count it ended on, and the round after it offers no
        // second revive.
        Assert.Equal("6", Label("count"));
        ScoreAndEnd(7);
        Play.Step(1.1f);
        Assert.False(Shown("revive"));
    }

    [Fact]
    public void ShopKeepsLockedItemsAndCoolsDownFreeHearts()
    {
        // ShopItemUnLock1 at 0 keeps item 2 locked, so a tap on it pays nothing.
        Play.Load("MainGame", ("ShopItemUnLock1", 0), ("ShopItem1", 3));
        Play.Tap("shop");
        Assert.True(Shown("shopLock2"));
        Play.Tap("shopItem2");
        Assert.Equal(0, Gm.heartCount);

        Play.Tap("shopItem0");
        Assert.Equal(10, Gm.heartCount);
        Play.Step(1);
        // Item 0 pays 10 hearts and then waits five minutes: one second later the label reads 4:59
        // and the button is disabled.
        Assert.Equal("4:59", Label("shopWait0"));
        Assert.False(Play.Find<Button>("shopItem0").enabled);
        Play.Tap("shopItem0");
        Assert.Equal(10, Gm.heartCount);

        // Item 1 starts with one second of wait left (01 in the format below); two seconds later
        // its timer is gone and it pays 20.
        Assert.Equal("01", Label("shopWait1"));
        Play.Step(2);
        Assert.False(Shown("shopWait1"));
        Play.Tap("shopItem1");
        Assert.Equal(30, Gm.heartCount);
        Play.Tap("shopBack");
        Assert.False(Shown("shopPanel"));

        // Hours are unpadded and minutes and seconds take two digits. Without hours, minutes are
        // unpadded, and under a minute only two-digit seconds show. For example, 3725 s is 1 h 2
        // min 5 s, giving 1:02:05.
        Assert.Equal("1:02:05", Gm.GetTimeString(3725));
        Assert.Equal("2:00:05", Gm.GetTimeString(3600 * 2 + 5));
        Assert.Equal("10:10:10", Gm.GetTimeString(36610));
        Assert.Equal("2:05", Gm.GetTimeString(125));
        Assert.Equal("07", Gm.GetTimeString(7));
    }

    [Fact]
    public void CollectionKeepsScoresRanksAndBuysAndSelectsCharacters()
    {
        Play.Load("MainGame", ("_bestCount", 60), ("_heartCount", 150), ("CollectionBestScore1", 50));
        Play.Tap("startButton");
        ScoreAndEnd(3);
        // Playing character 0 to 3 hits stores 3 as that character's best when the round ends.
        Assert.Equal(3, PlayerPrefs.GetInt("CollectionBestScore0", 0));
        Play.Step(1.1f);
        Play.Tap("collection");
        Assert.Equal("3", Label("score0"));
        // Ranks follow stored bests: character 1 (50) is first, character 0 (3) second and
        // character 2 third, and character 3's rank label reads 4.
        Assert.True(Shown("rank1st1") && Shown("rank2nd0") && Shown("rank3rd2"));
        Assert.Equal("4", Label("rank3"));
        Assert.True(Shown("selected0") && !Shown("selected1"));
        Assert.True(Shown("lock1") && !Shown("lock0") && Shown("frontLock3") && !Shown("frontLock2"));
        Assert.Equal("300", Label("price2"));

        int hearts = Gm.heartCount;
        Play.Tap("character2");
        Play.Tap("character3");
        // A tap buys neither character 2 (priced 300) nor character 3 (behind its front lock).
        Assert.Equal(hearts, Gm.heartCount);
        Play.Tap("character1");
        // Character 1 costs 100; it becomes unlocked and selected, is saved as selectCharacter and
        // takes over the hero's sprite, and switching back to the owned character 0 costs nothing.
        Assert.Equal(hearts - 100, Gm.heartCount);
        Assert.Equal((hearts - 100).ToString(), Label("hearts"));
        Assert.True(Shown("selected1") && !Shown("lock1"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectCharacter", 0));
        Assert.Equal("character1 idle", Hero.sprite.name);
        Play.Tap("character0");
        Assert.Equal(hearts - 100, Gm.heartCount);
        Assert.Equal(0, Gm.selectCharacter);

        Gm.RefreshRank("12", "345");
        Assert.Equal("12", Label("bestRank"));
        Assert.Equal("345", Label("totalRank"));
        Play.Tap("collectionBack");
        Assert.False(Shown("collectionPanel"));
    }

    [Fact]
    public void SettingsMuteSoundOpenLinksAndGoBack()
    {
        Play.Load("MainGame");
        Play.Tap("settings");
        Play.Tap("sound");
        Assert.True(Shown("soundOff"));
        Assert.Equal(0f, GameObject.Find("BGMPlayer").GetComponent<AudioSource>().volume);
        // Muted effects still play, at volume 0.
        Assert.Contains("(volume 0)", Play.Log(() => SoundPlayManager.instance.PlayHit()));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
        Assert.Contains("OpenURL https://www.facebook.com/", Play.Log(() => Play.Tap("facebook")));
        Assert.Contains("OpenURL https://play.google.com/", Play.Log(() => Play.Tap("otherApp")));
        Play.Tap("systemBack");
        Assert.False(Shown("systemPopup"));

        Play.Tap("settings");
        Play.Tap("sound");
        Assert.False(Shown("soundOff"));
        Assert.Equal(1f, GameObject.Find("BGMPlayer").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void BackKeyShowsTheExitPopupAndNoHidesIt()
    {
        Play.Load("MainGame");
        Assert.False(Shown("exitPopup"));
        EngineHost.PressKey(KeyCode.Escape);
        Play.Step();
        Assert.True(Shown("exitPopup"));
        Play.Tap("no");
        Assert.False(Shown("exitPopup"));
    }

    [Fact]
    public void LeaderboardSignsInAndSubmitsBestAndTotal()
    {
        Play.Load("MainGame", ("_bestCount", 4000), ("CollectionBestScore0", 3000), ("CollectionBestScore2", 900));
        string log = Play.Log(() => Play.Tap("leaderboard"));
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("leaderboard YOUR_BEST_SCORE_LEADERBOARD_ID: 4000", log);
        // The total is the sum of the stored collection bests, 3000 + 900 = 3900, kept apart from
        // the best score of 4000; the tap also signs in first.
        Assert.Contains("leaderboard YOUR_TOTAL_SCORE_LEADERBOARD_ID: 3900", log);
    }

    [Fact]
    public void SwitchCharacterAndCheats()
    {
        Play.Load("MainGame");
        Play.Tap("startButton");
        Play.Tap("switch");
        // Switching before any strike hides the left character; strikes are then mirrored, with
        // the burst on the left and the hit mark on the right.
        Assert.False(Shown("leftCharacter"));
        PlayUntil(Ordinary);
        Play.Tap("hit");
        Assert.Equal("character0 attack", Play.Find<Image>("rightCharacter").sprite.name);
        Assert.True(Shown("leftPung0") && Shown("rightHit0"));

        Play.Tap("cheatHeart");
        Assert.Equal("1000", Label("hearts"));
        Play.Tap("cheatBest");
        Assert.Equal("BEST 100", Label("best"));
        Assert.Equal(100, PlayerPrefs.GetInt("_bestCount", 0));
        PlayUntil(state => state != BlockState.Angel);
        string count = Label("count");
        Play.Tap("cheatHit");
        Assert.Equal(count, Label("count"));
        Play.Tap("hit");
        // cheatHit changes nothing at once; the next strike adds 101, the cheat's 100 plus its own
        // one.
        Assert.Equal((int.Parse(count) + 101).ToString(), Label("count"));
        Play.Tap("cheatFever");
        PlayUntil(Ordinary);
        // After cheatFever the next ordinary strike starts fever.
        Play.Tap("hit");
        Assert.True(Shown("feverEffect"));
    }

    [Fact]
    public void SoundsTakeAFreeSourceOrAreDroppedAndMusicPlays()
    {
        string log = Play.Log(() => Play.Load("MainGame"));
        Assert.True(GameObject.Find("BGMPlayer").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("play main bgm", log);
        SoundPlayManager sound = SoundPlayManager.instance;
        for (int i = 0; i < 4; i++)
        {
            // Three hits at once take three sources, and the fourth is dropped with nothing
            // logged.
            Assert.Equal(i < 3 ? "play hit (volume 1)" : "", Play.Log(sound.PlayHit).Trim());
        }
        // Once the sources are free again, the first three of the next four sounds play and
        // PlayUIAd, the fourth, logs nothing.
        Play.Step(0.25f);
        log = Play.Log(() =>
        {
            sound.PlayHug();
            sound.PlayGameOver();
            sound.PlayFever();
            sound.PlayUIAd();
        });
        // Carriage returns are stripped so the check holds whatever newline the platform writes.
        Assert.Equal("play hug (volume 1)\nplay game over (volume 1)\nplay fever (volume 1)\n", log.Replace("\r", ""));
    }
}
