// The scenes of the game, built in code as the Unity editor would hold them: the objects the scripts
// find by name or are handed, and the scripts, sent Start in the order Unity starts them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Categories = { "Nature", "Emotions", "Cities", "Countries", "Science", "Technics", "Other" };

    // The name of the open scene.
    public static string Current;

    static Scenes()
    {
        Screen.width = 720;
        Screen.height = 1280;
    }

    // Opens a scene by the name the scripts load it by.
    public static void Open(string name)
    {
        if (name == "MainMenu")
        {
            MainMenu();
        }
        else
        {
            // LevelsMenu has no script in this source: an empty scene stands for it.
            Begin(name);
        }
    }

    public static void MainMenu()
    {
        Begin("MainMenu");
        GameObject canvas = new GameObject("Canvas");
        Child<Text>("CaptionGame4Photo", canvas);
        Child<Text>("CaptionGame1Word", canvas);
        Labelled<Button>("ButtonPlay", canvas);
        canvas.AddComponent<ConfigScore>().ScoreText = Child<Text>("ScoreText", canvas);
        Host.Send("Start");
    }

    public static void CategoryMenu()
    {
        Begin("CategoryMenu");
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasGroup>();
        foreach (string category in Categories)
        {
            Labelled<Button>("Btn" + category, canvas);
        }
        canvas.AddComponent<ConfigCategoryMenu>();
        Host.Send("Start");
    }

    // Opens a level, as choosing it in LevelsMenu does.
    public static void Level(string category, int number)
    {
        Begin("Level");
        Global.NameCategory = category;
        Global.NumberLevel = number;
        GameObject canvas = new GameObject("CanvasLevel");
        canvas.transform.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        canvas.AddComponent<CanvasGroup>();
        GameObject score = Child<Text>("ScoreText", canvas);
        Labelled<Button>("ButtonOpenLetter", canvas);
        Labelled<Button>("ButtonOpenWord", canvas);
        GameObject[] photos = new GameObject[5];
        for (int i = 1; i <= 4; i++)
        {
            photos[i] = Child<Image>("Photo" + i, canvas);
        }
        for (int i = 1; i <= 14; i++)
        {
            GameObject tile = Labelled<Button>("Button" + i, canvas);
            tile.AddComponent<Image>();
            // Two rows of seven below the slots. Slots stand at the centre plus whole multiples of
            // W/25, and the scripts tell a tile on a slot by x alone: each home is W/50 off them.
            tile.transform.localPosition = new Vector2(Screen.width / 50f + 90 * ((i - 1) % 7 - 3), i <= 7 ? -360 : -450);
        }

        GameObject modalPanel = Child<Image>("ModalPanel", canvas);
        GameObject window = Child<Image>("Window", modalPanel);
        Child<Text>("Message", window);
        GameObject coins = Child<Image>("Coins", window);
        Child<Image>("CoinIcon", coins);
        Child<Text>("CoinsText", coins);
        modalPanel.SetActive(false);

        GameObject modalRateApp = Child<Image>("ModalRateApp", canvas);
        GameObject rateWindow = Child<Image>("Window", modalRateApp);
        Child<Text>("Title", rateWindow);
        Child<Text>("Message", rateWindow);
        Labelled<Button>("RateButton", rateWindow);
        Labelled<Button>("LaterButton", rateWindow);
        Labelled<Button>("NeverButton", rateWindow);
        modalRateApp.SetActive(false);

        canvas.AddComponent<ConfigScore>().ScoreText = score;
        ConfigLevel config = canvas.AddComponent<ConfigLevel>();
        config.photo1 = photos[1];
        config.photo2 = photos[2];
        config.photo3 = photos[3];
        config.photo4 = photos[4];
        Game game = canvas.AddComponent<Game>();
        game.photo2 = photos[2];
        game.photo3 = photos[3];
        game.photo4 = photos[4];
        game.modalPanel = modalPanel;
        game.modalRateApp = modalRateApp;
        Host.Send("Start");
    }

    static void Begin(string name)
    {
        Host.Reset();
        Current = name;
    }

    static GameObject Child<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform);
        obj.AddComponent<T>();
        return obj;
    }

    // A control with its caption in a Text child.
    static GameObject Labelled<T>(string name, GameObject parent) where T : Component, new()
    {
        GameObject obj = Child<T>(name, parent);
        Child<Text>("Text", obj);
        return obj;
    }
}
