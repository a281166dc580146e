// Turns typed lines into what a player does in the scenes, and describes the screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Printed by the default case whenever a line matches no case, or its guard fails.
    /// </summary>
    public const string Commands = "commands: categories | level <Category> <N> | tap <1-14> | photo <2|3|4> | reset | letter | word | yes | no | rate | later | never | escape | quit";

    // Does what the line says; false when it says quit.
    public static bool Run(string line)
    {
        // Empty entries are dropped, so "tap  3" still parses. A blank line gives no words, so the
        // command is "" and the list of commands is printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        GameObject canvas = GameObject.Find("CanvasLevel");
        // Only Scenes.Level builds CanvasLevel, so game is null in every other scene and every
        // level-only case below fails its guard.
        Game game = canvas == null ? null : canvas.GetComponent<Game>();
        // An open panel covers the level's tiles and buttons, as in the game.
        bool covered = game != null && (game.modalPanel.activeSelf || game.modalRateApp.activeSelf);
        int number = 0;
        // A number is read only from exactly two words. "tap" or "tap 3 4" leaves 0, which fails
        // every range guard.
        if (words.Length == 2) int.TryParse(words[1], out number);
        switch (command)
        {
            case "quit":
                return false;
            case "categories":
                Scenes.CategoryMenu();
                break;
            case "level":
                // The level must name a known category, have a numeric N and have a photo_1 image
                // under Resources; otherwise nothing opens.
                if (words.Length == 3 && Array.IndexOf(Scenes.Categories, words[1]) >= 0 && int.TryParse(words[2], out number)
                    && Resources.Load<Sprite>("Images/" + words[1] + "/" + number + "/photo_1") != null)
                {
                    Scenes.Level(words[1], number);
                }
                else
                {
                    Console.WriteLine("No such level. Levels 1 and 2 of: " + string.Join(", ", Scenes.Categories));
                }
                break;
            case "escape":
                // The key is held for one frame so that Update sees it. Frames then go on until no
                // coroutine is left or one has called LoadScene, and the scene it asked for is
                // built.
                Host.Press(KeyCode.Escape);
                Host.Frame();
                while (Host.CoroutinesRunning && Host.requestedScene == null)
                {
                    Host.Frame();
                }
                if (Host.requestedScene != null) Scenes.Open(Host.requestedScene);
                break;
            case "yes":
            case "no":
                // Clicks the Yes or No button in one OnGUI pass; the button is clicked only if
                // that pass draws it.
                Host.Gui(command == "yes" ? "Yes" : "No");
                break;
            // A case whose guard fails falls to default. For example, "tap 15", or "tap 3" while a
            // panel is open, prints a message and moves nothing.
            case "tap" when game != null && !covered && number >= 1 && number <= 14:
                // The tapped tile is recorded as the event system's selected object before
                // MoveLetter is called.
                Host.Select(GameObject.Find("Button" + number));
                game.MoveLetter();
                break;
            case "photo" when game != null && !covered && number >= 2 && number <= 4:
                if (number == 2) game.TurnPhoto2();
                if (number == 3) game.TurnPhoto3();
                if (number == 4) game.TurnPhoto4();
                break;
            case "reset" when game != null && !covered:
                game.ResetWord();
                break;
            case "letter" when game != null && !covered:
                game.ChangeShowDialogLetter();
                break;
            case "word" when game != null && !covered:
                game.ChangeShowDialogWord();
                break;
            // The rate answers ignore covered, since the rate panel is the thing covering the
            // level.
            case "rate" when game != null && game.modalRateApp.activeSelf:
                game.RateApp();
                break;
            case "later" when game != null && game.modalRateApp.activeSelf:
                game.RateNotNow();
                break;
            case "never" when game != null && game.modalRateApp.activeSelf:
                game.RateCloseForever();
                break;
            default:
                Console.WriteLine(game != null && covered ? "A panel covers the level." : Commands);
                break;
        }
        // Unity draws the GUI every frame.
        Host.Gui();
        return true;
    }

    // What the screen shows.
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("[" + Scenes.Current + "]\n");
        if (Scenes.Current == "LevelsMenu")
        {
            screen.Append("LevelsMenu has no script in this source: type level <Category> <N>\n");
        }
        GameObject score = GameObject.Find("ScoreText");
        // ScoreText is in both MainMenu and Level, so coins show in either.
        if (score != null) screen.Append("coins: " + score.GetComponent<Text>().text + "\n");
        foreach (string category in Scenes.Categories)
        {
            GameObject button = GameObject.Find("Btn" + category);
            if (button != null) screen.Append(button.GetComponentInChildren<Text>().text + "\n");
        }
        List<string> photos = new List<string>();
        // Photos are counted from 1 until the first name Find misses. Find skips inactive objects,
        // and a photo with no sprite shows as "-".
        for (int i = 1; GameObject.Find("Photo" + i) != null; i++)
        {
            Sprite sprite = GameObject.Find("Photo" + i).GetComponent<Image>().sprite;
            photos.Add(sprite == null ? "-" : sprite.name);
        }
        if (photos.Count > 0) screen.Append("photos: " + string.Join(" ", photos) + "\n");
        List<string> slots = new List<string>();
        for (int i = 1; GameObject.Find("Panel" + i) != null; i++)
        {
            GameObject tile = TileOn(GameObject.Find("Panel" + i));
            slots.Add(tile == null ? "_" : tile.GetComponentInChildren<Text>().text);
        }
        if (slots.Count > 0) screen.Append("slots: " + string.Join(" ", slots) + "\n");
        for (int i = 1; GameObject.Find("Button" + i) != null; i++)
        {
            GameObject tile = GameObject.Find("Button" + i);
            string place = "home";
            for (int j = 1; GameObject.Find("Panel" + j) != null; j++)
            {
                // Every slot is checked, so if a tile sat on two slots the higher one would be
                // named.
                if (TileOn(GameObject.Find("Panel" + j)) == tile) place = "slot " + j;
            }
            screen.Append("tile " + i + ": " + tile.GetComponentInChildren<Text>().text + " " + place + " " + ColourName(tile.GetComponent<Image>().color) + "\n");
        }
        GameObject coins = GameObject.Find("CoinsText");
        // CoinsText is found only while its modal panel is active, which is when a level is
        // solved.
        if (coins != null) screen.Append("solved! coins won: " + coins.GetComponent<Text>().text + "\n");
        if (GameObject.Find("ModalRateApp") != null) screen.Append("rate prompt: rate | later | never\n");
        if (Host.Drawn.Count > 0) screen.Append("dialog: " + string.Join(" | ", Host.Drawn) + "\n");
        return screen.ToString();
    }

    // The tile standing on the slot, or null.
    static GameObject TileOn(GameObject slot)
    {
        // The first tile in number order that lies within 1 unit of the slot in both x and y wins.
        // For example, a tile at home (374.4, 280) against a slot at (388.8, 384) is not on it.
        for (int i = 1; i <= 14; i++)
        {
            GameObject tile = GameObject.Find("Button" + i);
            if (Math.Abs(tile.transform.position.x - slot.transform.position.x) < 1 && Math.Abs(tile.transform.position.y - slot.transform.position.y) < 1) return tile;
        }
        return null;
    }

    static string ColourName(Color c)
    {
        // Only pure channels count: (0,0,1) is blue, (1,0,0) is red, any colour with all three
        // channels positive is white, and the rest is "other".
        if (c.r == 0 && c.g == 0 && c.b > 0) return "blue";
        if (c.r > 0 && c.g == 0 && c.b == 0) return "red";
        return c.r > 0 && c.g > 0 && c.b > 0 ? "white" : "other";
    }
}
