/*
 * Tests that play the game as a user would, through Scenes, Player.Run and the text of
 * Player.Screen. Results are read back from that text with regular expressions, from PlayerPrefs,
 * and from objects found by name. Every test shares static state: the scene list, PlayerPrefs,
 * Global and Console.Out. That is why parallel runs are switched off, and why the constructor
 * clears that state before each test. Console output is captured so that the stubs' "[ad]" and
 * "[open]" lines can be checked, and Dispose restores the real console.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays as a new player: scenes built by the start's own code, lines run as typed.
public class GameTests : IDisposable
{
    /// <summary>
    /// Holds everything printed during one test: the stubs' ad and URL lines and Player's messages.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public GameTests()
    {
        // Wipes stored progress in memory and on disk, so every test starts as a first launch with
        // no Score, Rate or level keys.
        PlayerPrefs.DeleteAll();
        Global.BorI = 0;
        // With BorI at 0, Global.countdownInter matters only to the interstitial test, which sets
        // it itself.
        Global.countdownInter = default;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// Only valid while the Level scene is open; in any other scene Find gives null and this
    /// throws.
    /// </summary>
    static Game Game { get { return GameObject.Find("CanvasLevel").GetComponent<Game>(); } }

    static string Shown(string what)
    {
        // The value after "what: " on its line, since "." stops at a newline. It is an empty
        // string when the screen has no such line.
        return Regex.Match(Player.Screen(), what + ": (.*)").Groups[1].Value;
    }

    static string Text(string name)
    {
        // GetComponentInChildren checks the object's own Text first, so ScoreText gives its own
        // text and a button gives its caption child.
        return GameObject.Find(name).GetComponentInChildren<Text>().text;
    }

    // Taps, for each letter, the first tile at home carrying it.
    static void Type(string letters)
    {
        foreach (char letter in letters)
        {
            // The screen is read again for each letter because a tapped tile leaves home. If no
            // home tile carries the letter, the line becomes "tap " with no number and nothing
            // moves.
            Player.Run("tap " + Regex.Match(Player.Screen(), @"tile (\d+): " + letter + " home").Groups[1].Value);
        }
    }

    static void Solve(string category, int number, string answer, params int[] photos)
    {
        // Opens the level directly, skipping the resource check of Player's "level" command.
        Scenes.Level(category, number);
        foreach (int photo in photos) Player.Run("photo " + photo);
        Type(answer);
    }

    [Fact]
    public void FirstStartLoadsTheSettingsAndLaterStartsShowTheStoredScore()
    {
        Scenes.MainMenu();
        Assert.Equal("100", Text("ScoreText"));
        Assert.All(Enumerable.Range(1, 14), i => Assert.True(PlayerPrefs.HasKey("Button" + i)));
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.Equal(120, GameObject.Find("CaptionGame4Photo").GetComponent<Text>().fontSize);
        Assert.Equal(60, GameObject.Find("ButtonPlay").GetComponentInChildren<Text>().fontSize);
        Assert.Equal(36, GameObject.Find("ScoreText").GetComponent<Text>().fontSize);

        // A later start must keep these stored values rather than load the settings again.
        PlayerPrefs.SetInt("Score", 55);
        PlayerPrefs.SetInt("Rate", 0);
        PlayerPrefs.SetInt("Button1", 1);
        Scenes.MainMenu();
        Assert.Equal("55", Text("ScoreText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
        Assert.Equal(1, PlayerPrefs.GetInt("Button1"));
    }

    [Fact]
    public void ASettingsLineTakesItsKeyBeforeTheFirstColonAndItsValueAfterTheLast()
    {
        string settings = Path.Combine(AppContext.BaseDirectory, "Resources", "Text", "settings.txt");
        string kept = File.ReadAllText(settings);
        try
        {
            // "Score:coins:70" must give Score 70, and "Rate:3" gives Rate 3. The file is restored
            // in finally, even if MainMenu throws, before the asserts run.
            File.WriteAllText(settings, "Score:coins:70\nRate:3");
            Scenes.MainMenu();
        }
        finally
        {
            File.WriteAllText(settings, kept);
        }
        Assert.Equal("70", Text("ScoreText"));
        Assert.Equal(3, PlayerPrefs.GetInt("Rate"));
    }

    [Fact]
    public void TheCategoryMenuShowsTheSolvedCountOfEachCategory()
    {
        PlayerPrefs.SetInt("Cities", 3);
        Scenes.CategoryMenu();
        Assert.Equal("Nature 0/40", Text("BtnNature"));
        Assert.Equal("Cities 3/40", Text("BtnCities"));
        Assert.Equal("Other 0/40", Text("BtnOther"));
        Assert.Equal(36, GameObject.Find("BtnOther").GetComponentInChildren<Text>().fontSize);
    }

    [Fact]
    public void TheCategoryMenuBackKeyFadesTheCanvasAndLoadsTheMainMenu()
    {
        Scenes.CategoryMenu();
        CanvasGroup canvas = GameObject.Find("Canvas").GetComponent<CanvasGroup>();
        Player.Run("escape");
        // The CanvasGroup is kept from before the escape, because LoadScene removes its object
        // from the scene list.
        Assert.True(canvas.alpha <= 0);
        Assert.False(canvas.interactable);
        Assert.Equal("MainMenu", Scenes.Current);
    }

    [Fact]
    public void ALevelOpensWithItsPhotoSlotsAndShuffledTiles()
    {
        Scenes.Level("Nature", 1);
        Assert.Equal("photo_1 vopros vopros vopros", Shown("photos"));
        Assert.Equal("_ _ _ _", Shown("slots"));
        Assert.Null(GameObject.Find("Panel5"));
        Assert.Equal(0.5f, GameObject.Find("Panel1").GetComponent<Image>().color.a);
        string tiles = string.Concat(Enumerable.Range(1, 14).Select(i => Text("Button" + i)));
        // Removing t, r, e, e from the fourteen tile letters leaves 10. The answer's letters are
        // all among the tiles, and the rest are filler.
        foreach (char letter in "tree") tiles = tiles.Remove(tiles.IndexOf(letter), 1);
        Assert.Equal(10, tiles.Length);
        Assert.Equal(14, Regex.Matches(Player.Screen(), "home blue").Count);
        Assert.Contains("banner shown", output.ToString());
    }

    [Fact]
    public void SlotsAreCentredForEvenAndOddAnswers()
    {
        Scenes.Level("Nature", 1);
        // With W = 720 the centre is 360 and slots stand 57.6 (2 × W/25) apart. Four letters give
        // 360 ± 28.8 and 360 ± 86.4. Three letters give 360 and 360 ± 57.6.
        Assert.Equal(new[] { 273.6f, 331.2f, 388.8f, 446.4f }, Enumerable.Range(1, 4).Select(i => GameObject.Find("Panel" + i).transform.position.x));
        Assert.Equal(384f, GameObject.Find("Panel1").transform.position.y);
        Scenes.Level("Emotions", 1);
        Assert.Equal(new[] { 302.4f, 360f, 417.6f }, Enumerable.Range(1, 3).Select(i => GameObject.Find("Panel" + i).transform.position.x));
    }

    [Fact]
    public void ATappedTileGoesToTheFirstEmptySlotAndBackHome()
    {
        Scenes.Level("Nature", 1);
        Type("re");
        // After "re", r sits on slot 1 and e on slot 2. Tapping r sends it home, so t then takes
        // slot 1, the first empty one.
        string tile = Regex.Match(Player.Screen(), @"tile (\d+): r slot 1").Groups[1].Value;
        Player.Run("tap " + tile);
        Assert.Equal("_ e _ _", Shown("slots"));
        Type("t");
        Assert.Equal("t e _ _", Shown("slots"));
        Assert.Equal(0, PlayerPrefs.GetInt("Button" + tile));
    }

    [Fact]
    public void AWrongWordTurnsThePlacedTilesRedAndMovingOneTurnsThemBlue()
    {
        Scenes.Level("Nature", 1);
        // "eert" fills every slot with a wrong word. All four tiles turn red and the category
        // count stays 0.
        Type("eert");
        Assert.Equal(4, Regex.Matches(Player.Screen(), "slot . red").Count);
        Assert.Equal(0, PlayerPrefs.GetInt("Nature"));
        Player.Run("tap " + Regex.Match(Player.Screen(), @"tile (\d+): t slot 4").Groups[1].Value);
        Assert.DoesNotContain("red", Player.Screen());
    }

    [Fact]
    public void SolvingALevelAddsTenCoinsAndCountsIt()
    {
        Scenes.Level("Nature", 1);
        Type("tree");
        Assert.Equal(110, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Nature"));
        Assert.Equal(1, PlayerPrefs.GetInt("Nature1"));
        Assert.Equal("10", Shown("coins won"));
        Assert.Contains("banner hidden", output.ToString());
        Assert.DoesNotContain("rate prompt", Player.Screen());
    }

    [Fact]
    public void EachRevealedPhotoLowersTheCoinsAndPhotosOpenOnlyInOrder()
    {
        Scenes.Level("Nature", 1);
        Player.Run("photo 3");
        Player.Run("photo 4");
        // Photos 3 and 4 are refused until photo 2 is open.
        Assert.Equal("photo_1 vopros vopros vopros", Shown("photos"));
        Player.Run("photo 2");
        Assert.Equal("photo_1 photo_2 vopros vopros", Shown("photos"));
        Type("tree");
        // The prize is 10 less 2 for each revealed photo: one photo gives 8, two give 6, three
        // give 4.
        Assert.Equal("8", Shown("coins won"));
        Solve("Nature", 2, "river", 2, 3);
        Assert.Equal("6", Shown("coins won"));
        Solve("Emotions", 1, "joy", 2, 3, 4);
        Assert.Equal("4", Shown("coins won"));
        Assert.Equal(100 + 8 + 6 + 4, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void BoughtLettersAndRevealedPhotosComeBackWhenTheLevelOpensAgain()
    {
        Scenes.Level("Nature", 1);
        Player.Run("photo 2");
        Type("tr");
        // Only the two e's are left to buy.
        Player.Run("letter");
        Player.Run("yes");
        Player.Run("letter");
        Player.Run("yes");
        Assert.Equal("0011", PlayerPrefs.GetString("tree"));
        Scenes.Level("Nature", 1);
        // On reopening only the bought letters return to their slots; the typed t and r do not.
        Assert.Equal("_ _ e e", Shown("slots"));
        Assert.Equal("photo_1 photo_2 vopros vopros", Shown("photos"));
    }

    [Fact]
    public void ResetSendsEveryTileHome()
    {
        Scenes.Level("Nature", 1);
        Type("ter");
        Player.Run("reset");
        Assert.Equal("_ _ _ _", Shown("slots"));
        Assert.Equal(14, Regex.Matches(Player.Screen(), "home blue").Count);
        Assert.All(Enumerable.Range(1, 14), i => Assert.Equal(0, PlayerPrefs.GetInt("Button" + i)));
    }

    [Fact]
    public void BuyingALetterPlacesOneRightLetterForTenCoins()
    {
        Scenes.Level("Nature", 1);
        Player.Run("letter");
        Assert.Equal(new[] { "Open letter", "Cost: 10 coin", "Yes", "No" }, Host.Drawn);
        Player.Run("yes");
        // The closing GUI pass in Player.Run draws nothing once the dialog is answered.
        Assert.Empty(Host.Drawn);
        Assert.Equal(90, PlayerPrefs.GetInt("Score"));
        Assert.Equal("90", Text("ScoreText"));
        // The position of the '1' in the mask is the slot the bought letter went to.
        int bought = PlayerPrefs.GetString("tree").IndexOf('1');
        Assert.Equal(3, PlayerPrefs.GetString("tree").Count(c => c == '0'));
        Assert.Equal("tree"[bought].ToString(), Shown("slots").Split(' ')[bought]);

        // The bought tile stays when tapped.
        Player.Run("tap " + Regex.Match(Player.Screen(), @"tile (\d+): \w slot " + (bought + 1)).Groups[1].Value);
        Assert.Equal("tree"[bought].ToString(), Shown("slots").Split(' ')[bought]);

        Player.Run("letter");
        Player.Run("no");
        Assert.Empty(Host.Drawn);
        Assert.False(Game.modalPanel.activeSelf);
        Assert.Equal(90, PlayerPrefs.GetInt("Score"));

        // Once every letter is bought, buying one more on the level takes nothing and returns.
        for (int i = 0; i < 3; i++)
        {
            // Three more buys complete "1111" and solve the level. Four letters at 10 coins each
            // from 100 leave 60, and the prize brings it to 70.
            Player.Run("letter");
            Player.Run("yes");
        }
        Assert.Equal("1111", PlayerPrefs.GetString("tree"));
        Scenes.Level("Nature", 1);
        // Runs in a task with a five-second limit, so a buy that never returns fails the test
        // instead of stalling the run.
        Assert.True(Task.Run(() => { Player.Run("letter"); Player.Run("yes"); }).Wait(5000));
        Assert.Equal(60 + 10, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ABoughtLetterGoesOnlyWhereTheRightOneIsMissing()
    {
        Scenes.Level("Nature", 1);
        Type("tre");
        // A wrong tile on the last slot goes home for the bought letter.
        Player.Run("tap " + Regex.Match(Player.Screen(), @"tile (\d+): [^e] home").Groups[1].Value);
        Player.Run("letter");
        Player.Run("yes");
        Assert.Equal("0001", PlayerPrefs.GetString("tree"));
        Assert.Equal("t r e e", Shown("slots"));
        Assert.Equal(1, PlayerPrefs.GetInt("Nature1"));
        Assert.Equal("10", Shown("coins won"));
    }

    [Fact]
    public void BuyingTheWordSolvesTheLevelForFortyCoins()
    {
        Scenes.Level("Nature", 1);
        Player.Run("word");
        Assert.Equal(new[] { "Open word", "Cost: 40 coin", "Yes", "No" }, Host.Drawn);
        Player.Run("yes");
        Assert.Equal("t r e e", Shown("slots"));
        // 100 coins, less 40 for the word, plus the 10-coin prize, is 70.
        Assert.Equal(100 - 40 + 10, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Nature"));
        Assert.Equal("10", Shown("coins won"));

        Scenes.Level("Nature", 2);
        Player.Run("word");
        Player.Run("no");
        Assert.Empty(Host.Drawn);
        Assert.Equal(70, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("Nature2"));
    }

    [Fact]
    public void BuyingWithTooFewCoinsChangesNothing()
    {
        // 39 is one short of the word's 40, and 9 is one short of a letter's 10.
        PlayerPrefs.SetInt("Score", 39);
        Scenes.Level("Nature", 1);
        Player.Run("word");
        Player.Run("yes");
        PlayerPrefs.SetInt("Score", 9);
        Player.Run("letter");
        Player.Run("yes");
        Assert.Equal(9, PlayerPrefs.GetInt("Score"));
        Assert.Equal("0000", PlayerPrefs.GetString("tree"));
        Assert.Equal("_ _ _ _", Shown("slots"));
        Assert.Equal(0, PlayerPrefs.GetInt("Nature1"));
    }

    [Fact]
    public void TheRatePromptRewardsRatingAndCanBeClosed()
    {
        Scenes.Level("Nature", 1);
        // The panel is opened directly, since only solving a tenth level opens it in play.
        Game.modalRateApp.SetActive(true);
        Player.Run("later");
        Assert.DoesNotContain("rate prompt", Player.Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Game.modalRateApp.SetActive(true);
        Player.Run("rate");
        Assert.Contains("[open] https://", output.ToString());
        // Rating raises the score from 100 to 300 and sets Rate to 0, so the prompt no longer
        // opens.
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
        Assert.DoesNotContain("rate prompt", Player.Screen());
        PlayerPrefs.SetInt("Rate", 1);
        Game.modalRateApp.SetActive(true);
        Player.Run("never");
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
        Assert.DoesNotContain("rate prompt", Player.Screen());
    }

    [Fact]
    public void TheRatePromptOpensAtEveryTenthLevelSolvedUntilNever()
    {
        // 9 solved in Emotions plus Nature 1 makes 10 solved, which opens the prompt. Later 18
        // plus 2 makes 20, but "never" has stopped it.
        PlayerPrefs.SetInt("Emotions", 9);
        Solve("Nature", 1, "tree");
        Assert.Contains("rate prompt", Player.Screen());
        Player.Run("never");
        PlayerPrefs.SetInt("Emotions", 18);
        Solve("Nature", 2, "river");
        Assert.Equal(20, PlayerPrefs.GetInt("Emotions") + PlayerPrefs.GetInt("Nature"));
        Assert.DoesNotContain("rate prompt", Player.Screen());
    }

    [Fact]
    public void TheLevelBackKeyFadesHidesTheBannerAndLoadsTheLevelsMenu()
    {
        Scenes.Level("Nature", 1);
        CanvasGroup canvas = GameObject.Find("CanvasLevel").GetComponent<CanvasGroup>();
        // Cleared so that only what the escape prints is checked.
        output.GetStringBuilder().Clear();
        Player.Run("escape");
        Assert.True(canvas.alpha <= 0);
        Assert.False(canvas.interactable);
        Assert.Contains("banner hidden", output.ToString());
        Assert.Equal("LevelsMenu", Scenes.Current);
    }

    [Fact]
    public void AnInterstitialShowsOnlyFiveMinutesAfterTheLastOne()
    {
        Global.BorI = 1;
        // Exactly five minutes ago, so this level shows an interstitial. The next level, opened
        // straight after, is too soon for another.
        Global.countdownInter = DateTime.Now.AddMinutes(-5);
        Scenes.Level("Nature", 1);
        Assert.Contains("interstitial shown", output.ToString());
        Assert.DoesNotContain("banner", output.ToString());
        output.GetStringBuilder().Clear();
        Scenes.Level("Nature", 2);
        Assert.DoesNotContain("interstitial shown", output.ToString());
    }

    [Fact]
    public void AnObjectsPathNamesItsParents()
    {
        Scenes.Level("Nature", 1);
        // The path lists each parent from the root, each after a slash.
        Assert.Equal("/CanvasLevel/Button1", Game.GetGameObjectPath(GameObject.Find("Button1")));
    }
}
