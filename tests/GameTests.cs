/*
 * Plays the game through Game.Start and Game.Command and checks the scene objects, labels and
 * PlayerPrefs values that result. Each test sets any saved values first and then loads a scene,
 * since the scene's scripts read them in its first frame. Engine, PlayerPrefs and the clock are
 * static and shared. Game.Start rebuilding the scene and the constructor clearing the saved values
 * are what keep the tests apart, while the clock keeps running from one test to the next. The
 * helpers find objects by name and list the cards in place order, inactive ones included.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the example joins them, one test a job.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the in-memory saved values are cleared before
    /// every test; the file on disk is left as it is.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
    }

    private static GameObject Find(string name)
    {
        // First throws when no object has the name, and it also finds inactive objects.
        return Engine.Objects.First(o => o.name == name);
    }

    private static string Label(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    private static MemoryCard[] Cards()
    {
        return Engine.Objects.Select(o => o.GetComponent<MemoryCard>()).Where(c => c != null).OrderBy(c => c.local_id).ToArray();
    }

    private static int Explosions()
    {
        return Engine.Objects.Count(o => o.activeInHierarchy && o.GetComponent<ExplosionScript>() != null);
    }

    /// <summary>
    /// Taps both cards of one pair, then waits 0.1 s (5 frames) so the frames after the taps run.
    /// </summary>
    private static void TapPair(int id)
    {
        foreach (MemoryCard card in Cards().Where(c => c.id == id))
        {
            Game.Command("tap " + card.local_id);
        }
        Game.Command("wait 0.1");
    }

    [Fact]
    public void TitleShowsHighScoreAndSetsTheMixer()
    {
        PlayerPrefs.SetInt("highScoreKey", 250);
        PlayerPrefs.SetFloat("musicVol", 0.5f);
        Game.Start("Title");
        Assert.Equal("250", Label("HighScore"));
        var mixer = Find("TitleController").GetComponent<TitleController>().mainMixer;
        Assert.True(mixer.GetFloat("musicVol", out float music));
        Assert.True(mixer.GetFloat("sfxVol", out float sfx));
        // sfxVol has no saved value here, so the test expects the mixer's value of 1 to come from
        // the title's default.
        Assert.Equal((0.5f, 1f), (music, sfx));
    }

    [Fact]
    public void TitleButtonsLightGrowAndLoadTheirScenes()
    {
        Game.Start("Title");
        var start = Find("Start").GetComponent<UIButton>();
        start.OnMouseEnter();
        Assert.Equal(Color.cyan, start.GetComponent<SpriteRenderer>().color);
        start.OnMouseDown();
        Assert.Equal(1.1f, start.transform.localScale.x);
        Assert.Equal("Title", Application.loadedLevelName);
        start.OnMouseUp();
        // One frame of 0.02 s, at whose end the pending LoadLevel is carried out.
        Game.Command("wait 0.02");
        Assert.Equal("Main", Application.loadedLevelName);
        Game.Start("Title");
        Game.Command("click Setting");
        Assert.Equal("Setting", Application.loadedLevelName);
    }

    [Fact]
    public void MainDealsFourPairsAndShowsSavedProgress()
    {
        PlayerPrefs.SetInt("stageKey", 3);
        PlayerPrefs.SetInt("lastScoreKey", 40);
        PlayerPrefs.SetInt("highScoreKey", 90);
        Game.Start("Main");
        MemoryCard[] cards = Cards();
        Assert.Equal(Enumerable.Range(0, 8), cards.Select(c => (int)c.local_id));
        Assert.All(cards.GroupBy(c => c.id), pair => Assert.Equal(2, pair.Count()));
        Assert.All(cards, c => Assert.Equal("pair" + c.id, c.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(("3", "40", "90"), (Label("Stage"), Label("Score"), Label("HighScore")));
    }

    [Fact]
    public void TapTurnsOneCardAndIgnoresFaceUpAndThirdCards()
    {
        Game.Start("Main");
        MemoryCard[] cards = Cards();
        MemoryCard miss = cards.First(c => c.id != cards[0].id);
        Game.Command("tap 0");
        Assert.Equal(new[] { cards[0] }, cards.Where(Game.FaceUp));
        Game.Command("wait 0.6");
        // After 0.6 s (30 frames) the card's turn has reached 180 degrees, compared to 3 decimals.
        Assert.Equal(180f, cards[0].transform.rotation.eulerAngles.y, 3);
        Game.Command("tap 0");
        Game.Command("wait 0.1");
        Assert.Equal("0", Label("Score"));
        Assert.True(Game.FaceUp(cards[0]));
        Game.Command("tap " + miss.local_id);
        // With two cards face up after the miss, a tap on a third card leaves it face down.
        MemoryCard third = cards.First(c => !Game.FaceUp(c));
        Game.Command("tap " + third.local_id);
        Assert.False(Game.FaceUp(third));
    }

    [Fact]
    public void PairScoresAndExplodesWhileMissBlinksAndTurnsBack()
    {
        Game.Start("Main");
        MemoryCard[] cards = Cards();
        MemoryCard miss = cards.First(c => c.id != cards[0].id);
        Game.Command("tap 0");
        Game.Command("tap " + miss.local_id);
        // Right after a miss the missed card is at alpha 0; 0.4 s later both cards have turned
        // back and it is at alpha 1 again.
        Assert.Equal(0f, miss.GetComponent<SpriteRenderer>().color.a);
        Game.Command("wait 0.4");
        Assert.False(Game.FaceUp(cards[0]) || Game.FaceUp(miss));
        Assert.Equal(1f, miss.GetComponent<SpriteRenderer>().color.a);
        string perMatch = Label("PerMatch");
        TapPair(cards[0].id);
        Assert.Equal(perMatch, Label("Score"));
        Assert.Equal(2, Explosions());
    }

    [Fact]
    public void PerMatchValueDropsEachSecondAndHighScoreSavesAtOnce()
    {
        PlayerPrefs.SetInt("highScoreKey", 50);
        Game.Start("Main");
        Assert.Equal("99", Label("PerMatch"));
        Game.Command("wait 2.5");
        // 99 at the start and 97 after 2.5 s (125 frames): one point is lost for each whole
        // second.
        Assert.Equal("97", Label("PerMatch"));
        TapPair(0);
        Assert.Equal(97, PlayerPrefs.GetInt("highScoreKey", 0));
        Assert.Equal("97", Label("HighScore"));
    }

    [Fact]
    public void FourPairsClearTheStageAndNextDealsTheNextOne()
    {
        PlayerPrefs.SetFloat("speedKey", 1.4f);
        Game.Start("Main");
        Enumerable.Range(0, 4).ToList().ForEach(TapPair);
        Assert.True(Find("gameClearPanel").activeSelf);
        string score = Label("Score");
        Assert.Equal(score, PlayerPrefs.GetInt("lastScoreKey", 0).ToString());
        Game.Command("click Next");
        // Next raises the saved stage from 1 to 2 and the speed from 1.4 to 1.6, and the score is
        // carried over into the new stage.
        Assert.Equal((2, 1.6f), (PlayerPrefs.GetInt("stageKey", 0), PlayerPrefs.GetFloat("speedKey", 0f)));
        Assert.Equal(("2", score), (Label("Stage"), Label("Score")));
        Assert.Equal(8, Cards().Count(c => c.gameObject.activeSelf && !Game.FaceUp(c)));
    }

    [Fact]
    public void PairBelowZeroEndsTheGameAndRestartResets()
    {
        PlayerPrefs.SetInt("stageKey", 3);
        PlayerPrefs.SetFloat("speedKey", 1.4f);
        Game.Start("Main");
        // At one point less per second from 99, the per-match value is below zero well before 102
        // s have passed.
        Game.Command("wait 102");
        MemoryCard[] cards = Cards();
        TapPair(cards[0].id);
        Assert.True(Find("gameOverPanel").activeSelf);
        Assert.All(cards, c => Assert.False(c.gameObject.activeSelf));
        MemoryCard faceDown = cards.First(c => !Game.FaceUp(c));
        faceDown.OnMouseDown();
        Assert.False(Game.FaceUp(faceDown));
        Game.Command("click Restart");
        Assert.Equal((1, 0, 1f), (PlayerPrefs.GetInt("stageKey", 0), PlayerPrefs.GetInt("lastScoreKey", -1), PlayerPrefs.GetFloat("speedKey", 0f)));
        Assert.Equal("1", Label("Stage"));
    }

    [Fact]
    public void TitleOnAPanelShowsTheInterstitialAndLeavesMain()
    {
        Game.Start("Main");
        Enumerable.Range(0, 4).ToList().ForEach(TapPair);
        var log = new StringWriter();
        // The ad stub writes its Show message through Debug.Log, which prints to the console, so
        // the message is captured here.
        Console.SetOut(log);
        Game.Command("click Title");
        Assert.Contains("Interstitial ad shown", log.ToString());
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.Empty(Cards());
    }

    [Fact]
    public void ExplosionRemovesItselfWhenItsEffectEnds()
    {
        Game.Start("Main");
        TapPair(0);
        Assert.Equal(2, Explosions());
        // 0.5 s is 25 frames, the age at which Game.Frame deletes an explosion.
        Game.Command("wait 0.5");
        Assert.Equal(0, Explosions());
    }

    [Fact]
    public void CommandsThatMissSayOneLine()
    {
        Game.Start("Main");
        // The places run from 0 to 7, and Next sits on the clear panel, which is not shown yet.
        Assert.Equal("No card at place 8", Game.Command("tap 8"));
        Assert.Equal("No button Next", Game.Command("click Next"));
        Assert.Equal("Unknown command: jump", Game.Command("jump"));
    }
}
