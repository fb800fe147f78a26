/*
 * These xUnit scenarios drive the game through Play. Play.New starts a game, sometimes with a coin
 * amount, and each test begins with it, because SaveData.Instance and the manager singletons carry
 * over between calls. Play.Run takes text commands such as tap, wait, drag, hit, out and blast,
 * and returns what was printed. The asserts check that output, the singletons, the components
 * found with Play.Find and the save file at GDK_SaveLoad.SavePath.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingATopSpendsCoinsUnlocksSelectsAndSavesIt()
    {
        // 600 coins go down to 100, so the second top costs 500. TopPrice#n counts from one, which
        // is why it maps to isTopUnlocked[1] and CurrentTop 1.
        Play.New(600);
        Assert.Contains("button TopPrice#3 (off)", Play.Run("show"));
        // The third price is tapped while it is off, so the tap only prints that and spends
        // nothing, and the coins stay at 100.
        string printed = Play.Run("tap TopPrice#2", "tap TopPrice#3", "show");
        Assert.Contains("AudioSource.PlayOneShot VirtualItemPurchased", printed);
        Assert.Contains("button TopPrice#3 is off", printed);
        Assert.Contains("text Coins: 100", printed);
        Assert.Equal(100, SaveData.Instance.Coins);
        Assert.True(SaveData.Instance.isTopUnlocked[1]);
        Assert.Equal(1, SaveData.Instance.CurrentTop);
        Assert.Contains("\"CurrentTop\":1", File.ReadAllText(GDK_SaveLoad.SavePath));
        PlayerSelector shop = Play.Find<PlayerSelector>();
        Assert.True(shop.PlayerPrefabs[1].activeSelf);

        // Picking the first top again must change which prefab is active as well as the saved
        // index.
        Play.Run("tap TopButton#1");
        Assert.Equal(0, SaveData.Instance.CurrentTop);
        Assert.True(shop.PlayerPrefabs[0].activeSelf);
        Assert.False(shop.PlayerPrefabs[1].activeSelf);
    }

    [Fact]
    public void BuyingATablePutsItOnTheArena()
    {
        Play.New(300);
        TableSelector shop = Play.Find<TableSelector>();
        Assert.Same(shop.Tables[0].TableTexture, shop.Arena.material.mainTexture);
        // 300 coins go down to 0, so the second table costs 300. The choice is asserted through
        // isPlayerUnlocked and CurrentPlayer, and through the texture on the arena's material.
        Assert.Contains("text Coins: 0", Play.Run("tap TablePrice#2", "show"));
        Assert.True(SaveData.Instance.isPlayerUnlocked[1]);
        Assert.Equal(1, SaveData.Instance.CurrentPlayer);
        Assert.Same(shop.Tables[1].TableTexture, shop.Arena.material.mainTexture);

        Play.Run("tap TableButton#1");
        Assert.Equal(0, SaveData.Instance.CurrentPlayer);
        Assert.Same(shop.Tables[0].TableTexture, shop.Arena.material.mainTexture);
    }
}

public class MatchTests
{
    [Fact]
    public void PlayCountsDownAndTheAITopsJoinByNameAndMove()
    {
        Play.New();
        // Each wait 1 moves the count on by one second: 3 right after Play, one AI joined after a
        // second, 1 after two, and GO with a full lobby of three after three.
        Assert.Contains("text CountDown: 3", Play.Run("tap Play", "show"));
        Assert.Contains("JOINED (1/3)", Play.Run("wait 1", "show"));
        Assert.Contains("text CountDown: 1", Play.Run("wait 1", "show"));
        string shown = Play.Run("wait 1", "show");
        Assert.Contains("text CountDown: GO", shown);
        Assert.Contains("LOBBY FULL", shown);
        Assert.Contains("text BallsLeft: 3", shown);
        RB_AIManager manager = RB_AIManager.Instance;
        // The AI tops are named with DummyNames in upper case.
        Assert.All(Play.AIs, ai => Assert.Contains(ai.name, manager.DummyNames.Select(n => n.ToUpper())));

        Play.Run("wait 3");
        Assert.All(manager.RB_AIs, top => Assert.True(top.m_Rigidbody.velocity.magnitude > 10f));
        Assert.Same(Play.Find<RB_Player>().transform, Play.Find<CameraFollow>().Target);
        Assert.True(manager.DoubleCoins.activeSelf);
    }

    [Fact]
    public void AITopsHeadForAFreeTopOrASpawnAtASpeedInTheirRange()
    {
        Play.New();
        Play.StartMatch();
        foreach (RB_AI ai in Play.AIs)
        {
            Assert.InRange(ai.CurrentSpeed, ai.minSpeed, ai.maxSpeed);
            // A precision of 3 compares to three decimals, so the velocity must have exactly the
            // length CurrentSpeed. The target may be a spawn or another top, but never the AI
            // itself.
            Assert.Equal(ai.CurrentSpeed, ai.m_Rigidbody.velocity.magnitude, 3);
            RB_Collision top = RB_AIManager.Instance.RB_AIs.FirstOrDefault(t => t.transform == ai.Target);
            Assert.True(RB_AIManager.Instance.AISpawns.Contains(ai.Target) || (top != null && top != ai));
        }
    }

    [Fact]
    public void DraggingSteersThePlayerTop()
    {
        Play.New(500);
        Play.Run("tap TopPrice#2", "wait 0.1", "tap TopButton#1");
        Play.StartMatch();
        RB_Player player = Play.Find<RB_Player>();
        Play.Run("drag 10 10", "wait 0.1");
        // 10.607 is 15/√2. A 10,10 drag points along the diagonal, so equal x and z of 10.607 mean
        // a speed of 15, with screen y coming out as world z.
        Assert.Equal(10.607f, player.m_Rigidbody.velocity.x, 2);
        Assert.Equal(10.607f, player.m_Rigidbody.velocity.z, 2);
        Play.Run("drag 0 -5", "drag 10 0", "wait 0.1");
        Assert.Equal(-15f, player.m_Rigidbody.velocity.z, 2);
    }

    [Fact]
    public void TopsThatTouchAreThrownApartAndMoveOnAfterThePause()
    {
        Play.New();
        Play.StartMatch();
        RB_Player player = Play.Find<RB_Player>();
        RB_AI ai = Play.AIs[0];
        // This is the horizontal line from the player to the AI, taken before the hit, so the push
        // can be measured along it.
        Vector3 away = (ai.transform.position - player.transform.position).normalized;
        Vector3 before = ai.m_Rigidbody.velocity;
        Play.Run("hit YOU " + ai.name);
        Vector3 push = ai.m_Rigidbody.velocity - before;
        // This dot product is the part of the change in velocity that points away from the player.
        // It must lie between 23.9 and 30.1, and both tops stop steering themselves.
        Assert.InRange(push.x * away.x + push.z * away.z, 23.9f, 30.1f);
        Assert.False(ai.AutoMove);
        Assert.False(player.AutoMove);
        Assert.Same(player.gameObject, ai.LastCollidedObject);

        // After a 0.5 s pause both tops steer themselves again, and the AI is back at exactly its
        // CurrentSpeed.
        Play.Run("wait 0.5");
        Assert.True(ai.AutoMove);
        Assert.True(player.AutoMove);
        Assert.Equal(ai.CurrentSpeed, ai.m_Rigidbody.velocity.magnitude, 3);
    }
}

public class EndOfMatchTests
{
    /// <summary>
    /// A hit by YOU before the out credits the player with the kill. When playerHit is false, wait
    /// 0 takes its place and nothing is credited.
    /// </summary>
    static string KnockOut(RB_AI ai, bool playerHit = true)
    {
        return Play.Run(playerHit ? "hit YOU " + ai.name : "wait 0", "out " + ai.name);
    }

    [Fact]
    public void KnockingOutTheAITopsWinsWithAKillRewardForThePlayersHits()
    {
        Play.New();
        Play.StartMatch();
        RB_AI[] ais = Play.AIs;
        // The first AI goes out unhit, so only two kills count. A second out for the last top,
        // which is already gone, must add nothing: one interstitial, 2 kills and a reward of 260.
        string printed = KnockOut(ais[0], false) + KnockOut(ais[1]) + KnockOut(ais[2]) + Play.Run("out " + ais[2].name, "show");
        Assert.Contains("EasyMonetizer.ShowInterstitialAd(1)", printed);
        Assert.Contains("text KillsFinal: KILLS : 2", printed);
        // These sums fit 200 for a win plus 30 a kill: 200 + 2 × 30 = 260, and with three kills
        // 290, which the restart test keeps.
        Assert.Contains("text RewardCoins: 260", printed);
        Assert.Contains("text GameWin: YOU WIN", printed);
        Assert.Equal(260, SaveData.Instance.Coins);
        Assert.Contains("\"Coins\":260", File.ReadAllText(GDK_SaveLoad.SavePath));
        Play.Run("wait 0.3");
        // Knocked-out AI tops are removed within 0.3 s.
        Assert.Empty(Play.AIs);
    }

    [Fact]
    public void KnockedOutByANamedTopOrByNone()
    {
        Play.New();
        Play.StartMatch();
        RB_AI[] ais = Play.AIs;
        KnockOut(ais[1]);
        // The last hit before the player's out names the winner in red. The repeated out must not
        // count twice, so the coins are 30, for the one kill.
        string shown = Play.Run("hit YOU " + ais[0].name, "out YOU", "out YOU", "show");
        Assert.Contains("text GameLoose: YOU WERE KNOCKED OUT BY <color=red>" + ais[0].name + "</color>", shown);
        Assert.Contains("text RewardCoins: 30", shown);
        Assert.Contains("button DoubleCoins", shown);
        Assert.Equal(30, SaveData.Instance.Coins);
        Assert.Equal(GameState.GameLoose, RB_AIManager.Instance.CurrentState);

        Play.New();
        Play.StartMatch();
        // With no hit taken the message changes and no doubling button is offered.
        shown = Play.Run("out YOU", "show");
        Assert.Contains("text GameLoose: YOU KNOCKED YOURSELF OUT", shown);
        Assert.DoesNotContain("button DoubleCoins", shown);
    }

    [Fact]
    public void TheVideoDoublesTheRewardAndCreditsIt()
    {
        Play.New();
        Play.StartMatch();
        foreach (RB_AI ai in Play.AIs) KnockOut(ai);
        // Three kills give 290, and the video doubles that to 580. Coins end at 580 rather than
        // 290 + 580, so the added credit is the difference.
        Assert.Contains("text RewardCoins: 580", Play.Run("tap DoubleCoins", "show"));
        Assert.Equal(580, SaveData.Instance.Coins);
        Assert.Contains("\"Coins\":580", File.ReadAllText(GDK_SaveLoad.SavePath));
    }

    [Fact]
    public void RestartFadesAndBuildsTheSceneAgainWithTheCoinsKept()
    {
        Play.New();
        Play.StartMatch();
        foreach (RB_AI ai in Play.AIs) KnockOut(ai);
        RB_AIManager old = RB_AIManager.Instance;
        // 0.3 s into the fade the old scene and manager are still there. One second later the fade
        // is over and a new manager exists, while the 290 coins are kept.
        Play.Run("tap Restart", "wait 0.3");
        Assert.True(Fader.Instance.Alpha > 0f);
        Assert.Same(old, RB_AIManager.Instance);
        string shown = Play.Run("wait 1", "show");
        Assert.Equal(0f, Fader.Instance.Alpha);
        Assert.NotSame(old, RB_AIManager.Instance);
        Assert.Contains("text Coins: 290", shown);
        Assert.Contains("button Play", shown);
    }
}

public class BombTests
{
    [Fact]
    public void TheBombWarnsAndThrowsACaughtTopBackThenStartsAgain()
    {
        Play.New();
        // 6.1 s after Play the crosshair and warning are up. A blast at that moment only prints
        // that the bomb's sphere is off.
        Play.Run("tap Play", "wait 6.1");
        RB_AI ai = Play.AIs[0];
        string shown = Play.Run("show", "blast " + ai.name);
        Assert.Contains("text Crosshair: (+)", shown);
        Assert.Contains("text Warning: BOMB INCOMING", shown);
        Assert.Contains("the bomb's sphere is off", shown);

        // Six seconds later a blast on the same AI explodes. Within 1.1 s the AI is thrown back
        // against its facing at 2.5 times a speed from its range, with AutoMove off.
        Assert.Contains("EXPLODED", Play.Run("wait 6", "blast " + ai.name, "wait 1.1"));
        Vector3 velocity = ai.m_Rigidbody.velocity;
        Assert.False(ai.AutoMove);
        Assert.InRange(velocity.magnitude, 2.5f * ai.minSpeed, 2.5f * ai.maxSpeed);
        Assert.True(velocity.x * ai.transform.forward.x + velocity.z * ai.transform.forward.z < 0f);
        // A second AI blasted right after the explosion is not thrown. The crosshair is hidden 1.5
        // s later and shows again 4 s after that.
        RB_AI late = Play.AIs[1];
        Play.Run("blast " + late.name);
        Assert.DoesNotContain("Crosshair", Play.Run("wait 1.5", "show"));
        Assert.Contains("text Crosshair: (+)", Play.Run("wait 4", "show"));

        // Another 5.5 s gives the next explosion, and the late AI is still moving on its own.
        Assert.Contains("EXPLODED", Play.Run("wait 5.5", "blast " + ai.name, "wait 1.1"));
        Assert.True(late.AutoMove);
    }
}

public class TutorialTests
{
    [Fact]
    public void InstructionsShowOneAtATimeThenTheLevelIsComplete()
    {
        Play.New();
        // Step one moves the PlayerSelector under TutorialPanel. Step1Next puts it back in
        // MainMenu and moves the Play button under the panel instead.
        Transform panel = Play.Find<Transform>("TutorialPanel");
        string shown = Play.Run("show");
        Assert.Contains("text Step1: BUY OR PICK A TOP", shown);
        Assert.DoesNotContain("Step2", shown);
        Assert.Same(panel, Play.Find<PlayerSelector>().transform.parent);

        shown = Play.Run("tap Step1Next", "wait 0.1", "show");
        Assert.Contains("text Step2: PRESS PLAY", shown);
        Assert.DoesNotContain("Step1", shown);
        Assert.Same(Play.Find<Transform>("MainMenu"), Play.Find<PlayerSelector>().transform.parent);
        Assert.Same(panel, Play.Find<Button>("Play").transform.parent);

        // The last Next ends the tutorial as a completed level and sets the game state to GameWin.
        shown = Play.Run("tap Step2Next", "show");
        Assert.Contains("EasyMonetizer.LevelCompletedEvent(1)", shown);
        Assert.Contains("text LevelComplete: LEVEL COMPLETE", shown);
        Assert.Equal(GameState.GameWin, GameManager.Instance.CurrentGameState);
    }
}

public class GameManagerTests
{
    [Fact]
    public void GameManagerForwardsToTheGameController()
    {
        Play.New();
        GameManager manager = GameManager.Instance;
        // Play.Capture collects what the action prints. GameLoose called twice must raise one
        // LevelFailedEvent, with the warning for the second call.
        string printed = Play.Capture(() => { manager.GameLoose(1); manager.GameLoose(1); }) + Play.Run("show");
        Assert.Single(Regex.Matches(printed, "LevelFailedEvent"));
        Assert.Contains("Warning: Game loose is being called multiple times !", printed);
        Assert.Contains("text LevelFailed: OUT OF TIME", printed);

        // Each ObjectiveComplete lowers Objectives by one, and the level-complete text appears
        // only when it reaches zero: 2 → 1 with the text hidden, then 1 → 0 with it shown.
        manager.Objectives = 2;
        manager.ObjectiveComplete();
        Assert.Equal(1, manager.Objectives);
        Assert.False(Play.Find<Text>("LevelComplete").gameObject.activeSelf);
        manager.ObjectiveComplete();
        Assert.True(Play.Find<Text>("LevelComplete").gameObject.activeSelf);
        Assert.Equal(GameState.GameWin, manager.CurrentGameState);

        manager.SwitchPlayer(1, true);
        Assert.Equal(1, manager.CurrentPlayer);
        Assert.Contains("text Player2Turn: PLAYER 2", Play.Run("show"));
        manager.SwitchPlayer(1, false);
        Assert.DoesNotContain("Player2Turn", Play.Run("show"));

        // Pausing changes only the state, and Time.timeScale stays at 1.
        manager.PauseTimer();
        Assert.Equal(GameState.GamePaused, manager.CurrentGameState);
        Assert.Equal(1f, Time.timeScale);
        manager.ResumeTimer();
        Assert.Equal(GameState.GameResumed, manager.CurrentGameState);
    }
}
