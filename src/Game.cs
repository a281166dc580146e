 /*
  * Runs one level of a word puzzle. Start reads the level's answer from a text resource and lays
  * out one slot panel per letter. It fills fourteen letter tiles with the answer's letters plus
  * random padding, shuffled, and restores letters and photos bought earlier. Tapping a tile calls
  * MoveLetter, which sends a home tile to the leftmost empty slot or a slotted tile back home;
  * when every slot is filled, CheckAnswer reads the slots and either pays coins through
  * RightAnswer or tints the placed tiles. Two IMGUI dialogs let the player spend coins on one
  * letter (OpenLetter) or the whole word (OpenWord), and all progress is kept in PlayerPrefs.
  */
 using UnityEngine;
 using System.Collections;
 using System.Collections.Generic;
 using UnityEngine.SceneManagement;
 using System;
 using System.IO;
 using System.Text.RegularExpressions;
 using UnityEngine.EventSystems;
 using UnityEngine.UI;
 using System.Text;

public class Game : MonoBehaviour {
   /// <summary>
   /// Home positions of Button1 to Button14, indexed by tile number minus one. AddCooXY fills them
   /// in Start before any tile moves, and the send-home paths read them back.
   /// </summary>
   private float[] cooX = new float[MAINLETTERS];
    private float[] cooY = new float[MAINLETTERS];
    /// <summary>
    /// Number of letter tiles in the scene. Tile loops run from 1 to this, and MixLetter pads the
    /// answer up to it.
    /// </summary>
    private const int MAINLETTERS = 14;
       const string strAlphabet = "abcdefghijklmnopqrstuvwxyz";
    /// <summary>
    /// Pool MixLetter draws padding letters from, each letter with equal chance.
    /// </summary>
    char[] alphabet = strAlphabet.ToCharArray ();
    public GameObject photo2;
    public GameObject photo3;
    /// <summary>
    /// Start builds the slots and tiles only when this reference is set.
    /// </summary>
    public GameObject photo4;
    /// <summary>
    /// Replaced in Start by the object named CanvasLevel before any slot panel is parented to it.
    /// </summary>
    public GameObject canvasObject;
    /// <summary>
    /// Shared overlay. Its first child holds the result view that RightAnswer fills with the score;
    /// the buy dialogs show the overlay but hide that child while the IMGUI dialog is drawn.
    /// </summary>
    public GameObject modalPanel;
       /// <summary>
       /// Rate prompt that RightAnswer opens when the solved total is a multiple of ten and the
       /// Rate key is 1.
       /// </summary>
       public GameObject modalRateApp;
         /// <summary>
         /// Letter count of the answer, and so the number of slot panels and of placed tiles needed
         /// before the word is checked.
         /// </summary>
         int count;
     /// <summary>
     /// Current level's word. It also serves as the PlayerPrefs key of the level's bought-letter
     /// string.
     /// </summary>
     string answer;
        /// <summary>
        /// One '0' or '1' per answer letter, where '1' marks a bought position. Start builds it
        /// here only when no saved string exists.
        /// </summary>
        string strOpenLet = string.Empty;
         /// <summary>
         /// ShowDialog turns the IMGUI dialog on; LetterOrWord selects the letter dialog when true
         /// and the word dialog when false.
         /// </summary>
         bool ShowDialog;
        bool  LetterOrWord;
        // The dialogs' backgrounds, made once in Start as OnGUI draws the dialogs every frame.
        Texture2D texBox;
        Texture2D texButton;
        // Set by the first back key, so that one fade runs.
        bool fading;

    /// <summary>
    /// Scores a solved level by how few photos were revealed, stores the coin total and solved
    /// state, and opens the result view.
    /// </summary>
    void RightAnswer(){
        string strLevel = Global.NameCategory + Global.NumberLevel;
        int index = PlayerPrefs.GetInt (Global.NameCategory);
        int score = 0;

        // Fewer revealed photos pay more: none revealed gives 10, only photo 2 gives 8, photos 2
        // and 3 give 6, and all three give 4. TurnPhoto2 to TurnPhoto4 load sprites from paths
        // ending in photo_2 to photo_4, so the sprite name tells whether each photo was revealed.
        if (GameObject.Find ("Photo2").GetComponent<Image> ().sprite.name == "photo_2") {
            if (GameObject.Find ("Photo3").GetComponent<Image> ().sprite.name == "photo_3") {
                if (GameObject.Find ("Photo4").GetComponent<Image> ().sprite.name == "photo_4") {
                    score = 4;
                } else {
                    score = 6;
                }
            } else {
                score = 8;
            }
        }else {
            score = 10;
        }
        PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
        // The category key counts solved levels in that category. GetInt gives 0 when the key is
        // missing, so the first solve stores 1.
        PlayerPrefs.SetInt (Global.NameCategory,index + 1);
        // Marks this level solved; the buy dialogs read this key to tell whether a purchase
        // finished the level.
        PlayerPrefs.SetInt (strLevel,1);
        PlayerPrefs.Save ();
        modalPanel.SetActive (true);
        // Writes the earned score into the result view. Font sizes scale with Global.W; for
        // example, W=700 gives 100 for the score and 35 for the heading.
        modalPanel.transform.GetChild(0).transform.GetChild(1).transform.GetChild(1).gameObject.GetComponent<Text>().text = Convert.ToString(score) ;
        modalPanel.transform.GetChild(0).transform.GetChild(1).transform.GetChild(1).gameObject.GetComponent<Text>().fontSize = (int)Math.Round(Global.W / 7d, 0);
        modalPanel.transform.GetChild (0).transform.GetChild (0).GetComponentInChildren<Text> ().fontSize =  (int)Math.Round(Global.W /20d,0);
        // With BorI 0 the banner ad is in use (Start shows it), so it is hidden here.
        if (Global.BorI == 0) {
                        Global.bannerView.Hide ();
                }
                        // Totals the solved counters of seven category keys; a key that was never
                        // written counts as 0.
                        int solvedLevels = PlayerPrefs.GetInt ("Nature") + PlayerPrefs.GetInt ("Emotions") + PlayerPrefs.GetInt ("Countries") + PlayerPrefs.GetInt ("Cities") + PlayerPrefs.GetInt ("Science") + PlayerPrefs.GetInt ("Technics") + PlayerPrefs.GetInt ("Other");
                
                // The prompt appears each time the total reaches a multiple of ten, such as 10 or
                // 20, until the Rate key becomes 0. A missing Rate key also reads 0 and keeps the
                // prompt hidden.
                if (solvedLevels % 10 == 0 && PlayerPrefs.GetInt ("Rate") == 1) {
                       modalRateApp.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().fontSize = (int)Math.Round(Global.W /20d,0);
                       modalRateApp.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().fontSize = (int)Math.Round(Global.W /25d,0);
                       modalRateApp.transform.GetChild(0).transform.GetChild(2).GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W /20d,0);
                       modalRateApp.transform.GetChild(0).transform.GetChild(3).GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W /20d,0);     modalRateApp.transform.GetChild(0).transform.GetChild(4).GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W /20d,0);
                        modalRateApp.SetActive (true);
                }
        }


     /// <summary>
     /// Builds the word shown in the slots, left to right, from the first tile found near each
     /// slot, then compares it with the answer.
     /// </summary>
     void CheckAnswer(){
		string word = string.Empty;
		for (int i = 1; i <= count; i++) {
			for (int j = 1; j <= MAINLETTERS; j++) {
				// Positions are floored, and a match allows one unit of offset on a single axis.
				// For example, a slot at (100.6, 50.2) and a tile at (101.3, 50.9) floor to (100,
				// 50) and (101, 50) and match; an offset of one on both axes does not match.
				double ppX = Math.Floor (GameObject.Find ("Panel" + Convert.ToString (i)).transform.position.x);
				double ppY = Math.Floor (GameObject.Find ("Panel" + Convert.ToString (i)).transform.position.y);
				double	pbX = Math.Floor (GameObject.Find ("Button" + Convert.ToString (j)).transform.position.x);
				double pbY = Math.Floor (GameObject.Find ("Button" + Convert.ToString (j)).transform.position.y);
				if (ppX == pbX && ppY == pbY ||
					ppX + 1 == pbX && ppY == pbY ||
					ppX == pbX && ppY + 1 == pbY ||
					ppX == pbX + 1 && ppY == pbY ||
					ppX == pbX && ppY == pbY + 1) {
					Button bt = GameObject.Find ("Button" + Convert.ToString (j)).GetComponent<Button> ();
					word += bt.GetComponentInChildren<Text> ().text;
					// Only the first matching tile per slot is taken. An empty slot adds nothing,
					// so the word comes out shorter than the answer and fails.
					break;
				}
			}
		}
		if (word == answer) {
			RightAnswer ();
		} else {
			// Only tiles flagged as placed are tinted. Sending tiles home or buying a letter turns
			// them blue again.
			Color red = new Color (255f, 0f, 0f, 255f);
			for (int i = 1; i <= MAINLETTERS; i++) {
				if (PlayerPrefs.GetInt ("Button" + Convert.ToString (i)) == 1) {
					GameObject.Find ("Button" + Convert.ToString (i)).GetComponent<Image> ().color = red;
				}
			}
		}
	}
	/// <summary>
	/// Creates one empty slot panel named Panel plus num under the canvas. i is its horizontal
	/// offset from the centre in slot widths, and Start numbers the panels so Panel1 is leftmost.
	/// </summary>
	void AddPanel(float i,string num){
		GameObject newWordsPanel = new GameObject ("Panel" + num);
		newWordsPanel.transform.SetParent (canvasObject.transform);
		// Layer 5 is Unity's built-in UI layer.
		newWordsPanel.layer = 5;
		// The panel number doubles as its sibling index, which sets its draw order among the
		// canvas children.
		newWordsPanel.transform.SetSiblingIndex (Convert.ToInt32(num));
		RectTransform trans = newWordsPanel.AddComponent<RectTransform> ();
		trans.anchorMin = new Vector2 (0.43f, 0.5f);
		trans.anchorMax = new Vector2 (0.60f, 0.6f);
		// Small screens use a wider step and a lower row. For example, W=480 and H=800 take the
		// second branch and put i=1.5 at x=57.6, y=-160.
		if (Global.H <= 320) {
			trans.localPosition = new Vector2 (i * Global.W / 12.0f, -Global.H / 4);
		} else {
			trans.localPosition = new Vector2 (i * Global.W / 12.5f, -Global.H / 5);
		}
		// A zero size delta makes the rect match its anchor box: 43% to 60% of the parent's width
		// and 50% to 60% of its height.
		trans.sizeDelta = new Vector2 (0, 0);
		trans.localScale = new Vector2 (0.4f, 0.4f);
		newWordsPanel.AddComponent<CanvasRenderer> ();
		Image img = newWordsPanel.AddComponent<Image> ();
		// Each slot gets its own sprite built from the bg_letter texture, with the pivot centred.
		Texture2D texture = Resources.Load<Texture2D> ("Images/bg_letter");
		img.sprite = Sprite.Create (texture, new Rect (0, 0, texture.width,texture.height), new Vector2 (0.5f, 0.5f));
	}
        /// <summary>
        /// Must run while every tile is still at its home spot, because these values are where
        /// tiles return to; Start calls it before any tile moves.
        /// </summary>
        private void AddCooXY()
    {

        for (int i = 1; i <= MAINLETTERS; i++)
        {


            cooX[i - 1] = GameObject.Find("Button" + Convert.ToString(i)).transform.position.x;
            cooY[i - 1] = GameObject.Find("Button" + Convert.ToString(i)).transform.position.y;


        }
    }

    /// <summary>
    /// Creates missing photo flags as 0 and re-reveals photos whose flag is 1. Going through 2, 3,
    /// 4 in order matters, because TurnPhoto3 and TurnPhoto4 act only when the earlier photos'
    /// flags are already 1.
    /// </summary>
    void CheckPhoto()
    {
        for(int i = 2;i<=4;i++)
        {
            if(!PlayerPrefs.HasKey(Global.NameCategory + Global.NumberLevel + "Photo" + Convert.ToString(i)))
            {
                PlayerPrefs.SetInt(Global.NameCategory + Global.NumberLevel + "Photo" + Convert.ToString(i), 0);
            }

            else if(PlayerPrefs.GetInt(Global.NameCategory + Global.NumberLevel + "Photo" + Convert.ToString(i)) == 1)
            {
                switch (i)
                {
                    case 2:
                        {
                            TurnPhoto2();
                            break;
                        }
                    case 3:
                        {
                            TurnPhoto3();
                            break;
                        }
                    case 4:
                        {
                               TurnPhoto4();
                            break;
                        }
                }
            }
        }
    }
    /// <summary>
    /// Pads the answer with random letters up to fourteen and shuffles the result into mix, which
    /// Start uses to label the tiles. For example, a 5-letter answer gets 9 random letters. With an
    /// answer of fourteen or more letters, nothing is added.
    /// </summary>
    void MixLetter(ref string mix)
    {
        int countLetter = MAINLETTERS - answer.Length;
        string mixString = answer;
        System.Random rnd = new System.Random();
        int index;
        for (int i = 1; i <= countLetter; i++)
        {
            index = rnd.Next(0, alphabet.Length);
            mixString += alphabet[index];
        }


        char[] array = mixString.ToCharArray();

        for (int i = 0; i <= array.Length - 1; i++)
        {
            // Each position i swaps with a random earlier position from 0 to i-1; Next(0) returns
            // 0, so position 0 swaps with itself. Every answer letter stays in the string and only
            // changes place.
            int newPos = rnd.Next(i);
            char letter = array[i];
            array[i] = array[newPos];
            array[newPos] = letter;

        }
        mix = new string(array);

    }

        // Use this for initialization
        void Start () {
        // Builds the level once when the scene starts: it reads the answer, lays out the slots,
        // labels the tiles, restores saved progress, and then handles ads.
        texBox = MakeTex(2, 2, new Color(241f, 255f, 0f, 0.9f));
        texButton = MakeTex(2, 2, new Color(0f, 0f, 0f, 0.8f));
        // Only ScoreText's size differs between the two branches: W/18 on narrow screens and W/20
        // otherwise. For example, W=320 gives 18.
        if (Global.W <= 320)
        {

            GameObject.Find("ScoreText").GetComponent<Text>().fontSize = (int)Math.Round(Global.W / 18d, 0);
            GameObject.Find("ButtonOpenLetter").GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W / 23d, 0);
            GameObject.Find("ButtonOpenWord").GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W / 23d, 0);
        }
        else
        {
            GameObject.Find("ScoreText").GetComponent<Text>().fontSize = (int)Math.Round(Global.W / 20d, 0);
            GameObject.Find("ButtonOpenLetter").GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W / 23d, 0);
            GameObject.Find("ButtonOpenWord").GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W / 23d, 0);
        }
        
            // The level key is the category name followed by the level number. The first line of
            // Text/words that starts with it is used, so line order decides between keys that
            // share a prefix.
            string num = Global.NameCategory + Global.NumberLevel;
		string text = string.Empty;
		TextAsset mydata = Resources.Load("Text/words") as TextAsset;
		// Lines are split on the newline character only. Anything after the closing ';', such as a
		// carriage return, falls outside the match below.
		string[] myLine = mydata.text.Split("\n"[0]);
        foreach (string str2 in myLine)
        {
            if (str2.StartsWith(num))
            {
                text = str2;
                break;
            }
        }
      // The answer is the text between an '=' and the next ';'; for example, a line key=tree;
      // gives tree. If no line matched, the match fails, Groups[1].Value is empty, and count
      // becomes 0.
      answer = System.Text.RegularExpressions.Regex.Match(text, @"\=([^=;]*)\;").Groups[1].Value;
		string words = string.Empty;
		count = answer.Length;
               // Captured now, before the restore below moves any tile.
               AddCooXY();   
            canvasObject = GameObject.Find("CanvasLevel");

        // All slot, tile and progress setup below runs only when photo4 is assigned.
        if (photo4 != null)
        {
            // Slots are numbered left to right around the centre. With an even count of 4, size is
            // 1 and linPan is 2, so Panel2 and Panel3 sit at -0.5 and 0.5 and Panel1 and Panel4 at
            // -1.5 and 1.5.
            if (count % 2 == 0)
            {
                int size = (count - 2) / 2;
                int linPan = count / 2;
                AddPanel(-0.5f, Convert.ToString(linPan));
                AddPanel(0.5f, Convert.ToString(linPan + 1));
                for (int i = 1; i <= size; i++)
                {
                    AddPanel(-i - 0.5f, Convert.ToString(linPan - i));
                }
                for (int i = 1; i <= size; i++)
                {
                    AddPanel(i + 0.5f, Convert.ToString(linPan + 1 + i));
                }
            }
            else
            {
                // With an odd count of 5, size is 2 and linPan is 3, so Panel3 sits at 0, Panel2
                // and Panel1 at -1 and -2, and Panel4 and Panel5 at 1 and 2.
                int size = (count - 1) / 2;
                int linPan = (count + 1) / 2;
                AddPanel(0, Convert.ToString(linPan));
                for (int i = 1; i <= size; i++)
                {
                    AddPanel(-i, Convert.ToString(linPan - i));
                }
                for (int i = 1; i <= size; i++)
                {
                    AddPanel(i, Convert.ToString(linPan + i));
                }
            }
            for (int i = 1; i <= count; i++)
            {
                Image img = GameObject.Find("Panel" + Convert.ToString(i)).GetComponent<Image>();
                Color col = img.color;
                col.a = 0.50f;
                img.color = col;
            }
            // words holds at least fourteen letters, which the loop below needs because every tile
            // reads words[i - 1].
            MixLetter(ref words);
            for (int i = 1; i <= MAINLETTERS; i++)
            {
                Button bt = GameObject.Find("Button" + Convert.ToString(i)).GetComponent<Button>();
                bt.GetComponentInChildren<Text>().text = Convert.ToString(words[i - 1]);

                if (Global.W <= 320)
                {
                    bt.GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W / 23d, 0);
                }
                else {
                    bt.GetComponentInChildren<Text>().fontSize = (int)Math.Round(Global.W / 23d, 0);
                }
            }
            // Placed flags live in PlayerPrefs and outlast the scene, so they are cleared at each
            // level start before any tile is placed.
            for (int i = 1; i <= MAINLETTERS; i++)
            {
                PlayerPrefs.SetInt("Button" + Convert.ToString(i), 0);
            }
            // The bought-letter string is keyed by the answer word, so levels with the same answer
            // share it. A new one starts as all zeros, such as 0000 for a 4-letter answer.
            if (!PlayerPrefs.HasKey(answer))
            {
                for (int i = 0; i < answer.Length; i++)
                {
                    strOpenLet += "0";

                }
                PlayerPrefs.SetString(answer, strOpenLet);

            }
            else
            {
                // Puts bought letters back on their slots. Each one uses the first tile carrying
                // that letter that is not placed yet.
                string str = PlayerPrefs.GetString(answer);
                for (int i = 0; i < str.Length; i++)
                {
                    if (Convert.ToString(str[i]) == "1")
                    {
                        for (int j = 1; j <= MAINLETTERS; j++)
                        {
                            Button bt = GameObject.Find("Button" + Convert.ToString(j)).GetComponent<Button>();
                            if (bt.GetComponentInChildren<Text>().text == Convert.ToString(answer[i]) && PlayerPrefs.GetInt(bt.name) == 0)
                            {
                                // Position i maps to Panel i+1. For a saved 0101, the letters at
                                // positions 2 and 4 go to Panel2 and Panel4, and their tiles are
                                // flagged as placed.
                                GameObject pan = GameObject.Find("Panel" + Convert.ToString(i + 1));
                                bt.transform.position = new Vector2(pan.transform.position.x, pan.transform.position.y);
                                PlayerPrefs.SetInt(bt.name, 1);
                                break;
                            }

                        }

                    }

                }

            }
           // Runs after the restore so revealed photos come back as well; after that, every tile
           // starts blue.
           CheckPhoto();
            for (int i = 1; i <= MAINLETTERS; i++)
            {
                GameObject.Find("Button" + Convert.ToString(i)).GetComponent<Image>().color = Color.blue;
            }

            // BorI selects the ad type: 0 shows the banner, and any other value tries a
            // full-screen ad.
            if (Global.BorI == 0)
            {
                Global.bannerView.Show();
            }
            else
            {

                DateTime current = DateTime.Now;
                TimeSpan timeDifference = current - Global.countdownInter;
                // At most one full-screen ad is shown per five minutes. The timestamp is reset
                // only when the ad is actually shown, so an ad that is not loaded is tried again
                // on the next Start.
                if (timeDifference.TotalMinutes >= 5)
                {



                    if (Global.interAd.IsLoaded())
                    {
                        Global.countdownInter = DateTime.Now;
                        Global.interAd.Show();
                    }

                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // On Android the back button arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && !fading)
        {
            fading = true;
            StartCoroutine(DoFade());
        }
    }
    /// <summary>
    /// Fades CanvasLevel out, with alpha falling by 2 per second, so full opacity reaches 0 in
    /// about half a second. It then blocks input, hides the banner when in use, and loads
    /// LevelsMenu. It needs a CanvasGroup on CanvasLevel.
    /// </summary>
    IEnumerator DoFade()
    {
        CanvasGroup canvasGroup = GameObject.Find("CanvasLevel").GetComponent<CanvasGroup>();

        while (canvasGroup.alpha > 0f)
        {
            canvasGroup.alpha -= Time.deltaTime * 2;
            yield return null;
        }

        canvasGroup.interactable = false;
        if (Global.BorI == 0)
        {
            Global.bannerView.Hide();
        }
        SceneManager.LoadScene("LevelsMenu");

        yield return null;
    }
    /// <summary>
    /// Returns the object's hierarchy path by walking up through its parents. For example, Button3
    /// under Panel under CanvasLevel gives /CanvasLevel/Panel/Button3.
    /// </summary>
    public static string GetGameObjectPath(GameObject obj)
    {
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            path = "/" + obj.name + path;
        }
        return path;
    }
    /// <summary>
    /// Reveals the second photo from the level's resource folder and stores its flag, which
    /// CheckPhoto reads on the next Start.
    /// </summary>
    public void TurnPhoto2()
    {
        GameObject.Find("Photo2").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/" + Global.NameCategory + "/" + Global.NumberLevel + "/photo_2");
        PlayerPrefs.SetInt(Global.NameCategory + Global.NumberLevel + "Photo2", 1);
    }
    /// <summary>
    /// Acts only once photo 2 is revealed, so photos open in order; a call before that does
    /// nothing.
    /// </summary>
    public void TurnPhoto3()
    {
        if (PlayerPrefs.GetInt(Global.NameCategory + Global.NumberLevel + "Photo2") == 1)
        {
            GameObject.Find("Photo3").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/" + Global.NameCategory + "/" + Global.NumberLevel + "/photo_3");
            PlayerPrefs.SetInt(Global.NameCategory + Global.NumberLevel + "Photo3", 1);
        }
    }
    /// <summary>
    /// Needs both photo 2 and photo 3 revealed; otherwise nothing changes.
    /// </summary>
    public void TurnPhoto4()
    {
        if (PlayerPrefs.GetInt(Global.NameCategory + Global.NumberLevel + "Photo2") == 1 && PlayerPrefs.GetInt(Global.NameCategory + Global.NumberLevel + "Photo3") == 1)
        {
            GameObject.Find("Photo4").GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/" + Global.NameCategory + "/" + Global.NumberLevel + "/photo_4");
            PlayerPrefs.SetInt(Global.NameCategory + Global.NumberLevel + "Photo4", 1);
        }
    }
    /// <summary>
    /// Handles a tap on a tile: a tile at home goes to the leftmost empty slot, a tile on a slot
    /// goes back home, and a bought letter stays where it is. The tapped tile comes from the event
    /// system's current selection.
    /// </summary>
    public void MoveLetter()
    {
        string nameBt = EventSystem.current.currentSelectedGameObject.name;
        GameObject bt = GameObject.Find(nameBt);
        string strOpenLet = PlayerPrefs.GetString(answer);
        int number = 0;
        bool flag = true;
        // flag turns false when the tile sits on a bought position that holds its correct letter,
        // and such a tile is not moved. This test compares x only, with whole-unit tolerance: a
        // slot at 100.4 matches a tile at 101.2.
        for (int i = 0; i < answer.Length; i++)
        {
            float p = GameObject.Find("Panel" + Convert.ToString(i + 1)).transform.position.x;
            float b = bt.transform.position.x;
            if (p == b || (int)p + 1 == (int)b || (int)p == (int)b)
            {
                if (bt.GetComponentInChildren<Text>().text == Convert.ToString(answer[i]) && Convert.ToString(strOpenLet[i]) == "1")
                {
                    flag = false;
                }

            }
        }
        // Looks for the home spot equal to the tile's floored position. number counts the spots
        // passed, so it reaches fourteen only when the tile is away from home.
        for (int i = 1; i <= MAINLETTERS; i++)
        {
            double bX = Math.Floor(bt.transform.position.x);
            double bY = Math.Floor(bt.transform.position.y);
            if (bY == Math.Floor(cooY[i - 1]) && bX == Math.Floor(cooX[i - 1]) && flag)
            {

                // Slots are tried from Panel1 upward. indexPanel reaches fourteen only when no
                // tile is near slot j, which marks that slot as empty; if every slot is full, the
                // tile stays home.
                for (int j = 1; j <= count; j++)
                {
                    int indexPanel = 0;
                    for (int k = 1; k <= MAINLETTERS; k++)
                    {
                        double pX = Math.Floor(GameObject.Find("Panel" + Convert.ToString(j)).transform.position.x);
                        double pY = Math.Floor(GameObject.Find("Panel" + Convert.ToString(j)).transform.position.y);
                        double kX = Math.Floor(GameObject.Find("Button" + Convert.ToString(k)).transform.position.x);
                        double kY = Math.Floor(GameObject.Find("Button" + Convert.ToString(k)).transform.position.y);
                        if (pX == kX && pY == kY ||
                        pX + 1 == kX && pY == kY ||
                        pX == kX && pY + 1 == kY ||
                        pX == kX + 1 && pY == kY ||
                        pX == kX && pY == kY + 1)
                        {
                            break;
                        }
                        indexPanel++;
                    }
                    if (indexPanel == MAINLETTERS)
                    {
                        GameObject pan = GameObject.Find("Panel" + Convert.ToString(j));
                        bt.transform.position = new Vector2(pan.transform.position.x, pan.transform.position.y);
                        PlayerPrefs.SetInt(nameBt, 1);
                        // Sums the placed flags; once they equal the answer length, every slot is
                        // filled and the word is checked.
                        int numberTrue = 0;
                        for (int k = 1; k <= MAINLETTERS; k++)
                        {
                            numberTrue += PlayerPrefs.GetInt("Button" + Convert.ToString(k));
                        }
                        if (numberTrue == count)
                        {
                            CheckAnswer();
                        }
                        break;

                    }

                }
                // Breaking here keeps number below fourteen, so the send-home branch below is
                // skipped for a tile that started at home.
                break;

            }
            number++;
        }
        // The tile is away from home, so it goes back unless its slot's position was bought.
        if (number == MAINLETTERS)
        {
            for (int i = 1; i <= answer.Length; i++)
            {
                float p = GameObject.Find("Panel" + Convert.ToString(i)).transform.position.x;
                float b = bt.transform.position.x;
                if (p == b || (int)p + 1 == (int)b || (int)p == (int)b)
                {
                    if (Convert.ToString(strOpenLet[i - 1]) != "1")
                    {
                        // The tile number comes from the last one or two characters of its name.
                        // For Button12 the second-last character is '1', not 'n', giving 12; for
                        // Button7 it is 'n', giving 7. This works only for names ending in one or
                        // two digits.
                        string str = Convert.ToString(nameBt[nameBt.Length - 1]);
                        string str1 = Convert.ToString(nameBt[nameBt.Length - 2]);
                        if (str1 != "n")
                        {
                            string str2 = str1 + str;
                            bt.transform.position = new Vector2(cooX[Convert.ToInt32(str2) - 1], cooY[Convert.ToInt32(str2) - 1]);
                            PlayerPrefs.SetInt(nameBt, 0);
                            // Every tile turns blue again, clearing any red left by a wrong
                            // answer.
                            for (int j = 1; j <= MAINLETTERS; j++)
                            {
                                 GameObject.Find("Button" + Convert.ToString(j)).GetComponent<Image>().color = Color.blue;
                           }

                        }
                        else
                        {
                            bt.transform.position = new Vector2(cooX[Convert.ToInt32(str) - 1], cooY[Convert.ToInt32(str) - 1]);
                            PlayerPrefs.SetInt(nameBt, 0);
                            for (int j = 1; j <= MAINLETTERS; j++)
                            {
                                GameObject.Find("Button" + Convert.ToString(j)).GetComponent<Image>().color = Color.blue;
                            }
                        }
                        break;
                    }
                }

            }


        }
    }

    /// <summary>
    /// Builds a width-by-height texture filled with one colour; Apply uploads the pixels so GUI
    /// styles can draw it.
    /// </summary>
    Texture2D MakeTex(int width, int height, Color col)
    {
        Color[] pix = new Color[width * height];
        for (int i = 0; i < pix.Length; i++)
            pix[i] = col;
        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();
        return result;
    }
    /// <summary>
    /// Unity calls OnGUI for each GUI event, several times a frame, so the dialog buttons are
    /// polled here. Nothing is drawn while ShowDialog is false.
    /// </summary>
    public void OnGUI()
	{
	    if(ShowDialog)
	    {
	        if(LetterOrWord)
	        {
	            ShowDialogOpenLetter();            
	        }
	        else
	        {
	            ShowDialogOpenWord();
	        }
	    }
	}
    /// <summary>
    /// Draws the buy-a-letter dialog. Rects use whole-number division of the screen size: at 480 by
    /// 800 the box spans x 80 to 400 and y 133 to 333, Yes sits at x 104 and No at x 254, each 132
    /// wide and 33 high.
    /// </summary>
    public void ShowDialogOpenLetter()
    {

        // Styles are rebuilt on each call; only the two background textures are kept between
        // calls.
        GUIStyle styleBox = new GUIStyle(GUI.skin.box);
        styleBox.normal.background = texBox;

        GUIStyle styleButton = new GUIStyle(GUI.skin.button);
        styleButton.fontSize = (int)Math.Round(Global.W /20d,0);
        styleButton.normal.textColor = Color.white;
        styleButton.normal.background = texButton;
        styleButton.alignment = TextAnchor.MiddleCenter;

        GUIStyle styleLabel = new GUIStyle();
        styleLabel.fontSize = (int)Math.Round(Global.W /13d,0);
        styleLabel.normal.textColor = Color.blue;

        GUIStyle styleLabel1 = new GUIStyle();
        styleLabel1.fontSize = (int)Math.Round(Global.W /20d,0);
        styleLabel1.normal.textColor = Color.blue;

        GUI.Box(new Rect(Screen.width / 6, Screen.height / 6, Screen.width / 1.5f, Screen.height / 4), string.Empty, styleBox);
        GUI.Label(new Rect(Screen.width / 6 + Screen.width / 7, Screen.height / 6, Screen.width / 6 + Screen.width / 8, Screen.height / 6 - Screen.height / 8), "Open letter", styleLabel);
        GUI.Label(new Rect(Screen.width / 6 + Screen.width / 5, Screen.height / 4, Screen.width / 6 + Screen.width / 8, Screen.height / 4 - Screen.height / 8), "Cost: 10 coin", styleLabel1);
        if (GUI.Button(new Rect(Screen.width / 6 + Screen.width / 20, Screen.height / 6 + Screen.height / 6, Screen.width / 4 + Screen.width / 40, Screen.height /6 - Screen.height / 8), "Yes", styleButton))
        {
            string levelId = Global.NameCategory + Global.NumberLevel;
            OpenLetter();

            // The level key reads 1 once RightAnswer has run for this level, now or on an earlier
            // play. In that case the overlay stays up and its result view is shown; otherwise the
            // overlay closes.
            if (PlayerPrefs.GetInt(levelId) == 1)
            {
                ShowDialog = false;
                modalPanel.transform.GetChild(0).gameObject.SetActive(true);

            }
            else
            {
               
                modalPanel.SetActive(false);
                modalPanel.transform.GetChild(0).gameObject.SetActive(true);
                ShowDialog = false;
            }

        }
        if (GUI.Button(new Rect(Screen.width / 6 + Screen.width / 20 + Screen.width / 4 + Screen.width / 16,  Screen.height / 6 + Screen.height / 6, Screen.width / 4 + Screen.width / 40, Screen.height / 6 - Screen.height / 8), "No", styleButton))
        {
            // No closes the overlay and makes its first child visible again.
            modalPanel.SetActive(false);
            modalPanel.transform.GetChild(0).gameObject.SetActive(true);
            ShowDialog = false;
        }
    }
    /// <summary>
    /// Same layout and close logic as the letter dialog, for the 40-coin purchase through OpenWord.
    /// </summary>
    public void ShowDialogOpenWord(){
        GUIStyle styleBox = new GUIStyle(GUI.skin.box);
        styleBox.normal.background = texBox;

        GUIStyle styleButton = new GUIStyle(GUI.skin.button);
        styleButton.fontSize = (int)Math.Round(Global.W /20d,0);
        styleButton.normal.textColor = Color.white;
        styleButton.normal.background = texButton;
        styleButton.alignment = TextAnchor.MiddleCenter;

        GUIStyle styleLabel = new GUIStyle();
        styleLabel.fontSize = (int)Math.Round(Global.W /13d,0);
        styleLabel.normal.textColor = Color.blue;

        GUIStyle styleLabel1 = new GUIStyle();
        styleLabel1.fontSize = (int)Math.Round(Global.W /20d,0);
        styleLabel1.normal.textColor = Color.blue;



        GUI.Box(new Rect(Screen.width / 6, Screen.height / 6, Screen.width / 1.5f, Screen.height / 4), string.Empty, styleBox);
        GUI.Label(new Rect(Screen.width / 6 + Screen.width / 7, Screen.height / 6, Screen.width / 6 + Screen.width / 8, Screen.height / 6 - Screen.height / 8), "Open word", styleLabel);
        GUI.Label(new Rect(Screen.width / 6 + Screen.width / 5, Screen.height / 4, Screen.width / 6 + Screen.width / 8, Screen.height / 4 - Screen.height / 8), "Cost: 40 coin", styleLabel1);
        if (GUI.Button(new Rect(Screen.width / 6 + Screen.width / 20, Screen.height / 6 + Screen.height / 6, Screen.width / 4 + Screen.width / 40, Screen.height / 6 - Screen.height / 8), "Yes", styleButton))
        {
            string levelId = Global.NameCategory + Global.NumberLevel;
            OpenWord();
            if (PlayerPrefs.GetInt(levelId) == 1)
            {
                ShowDialog = false;
                modalPanel.transform.GetChild(0).gameObject.SetActive(true);
                
            }
            else {
                modalPanel.SetActive(false);
                modalPanel.transform.GetChild(0).gameObject.SetActive(true);
                ShowDialog = false;
            }
        }
        if (GUI.Button(new Rect(Screen.width / 6 + Screen.width / 20 + Screen.width / 4 + Screen.width / 16, Screen.height / 6 + Screen.height / 6, Screen.width / 4 + Screen.width / 40, Screen.height /6 - Screen.height / 8), "No", styleButton))
        {
            modalPanel.SetActive(false);
            modalPanel.transform.GetChild(0).gameObject.SetActive(true);
            ShowDialog = false;
        }
    }
    /// <summary>
    /// Opens the overlay as a backdrop with its result view hidden, and selects the letter dialog
    /// for OnGUI.
    /// </summary>
    public void ChangeShowDialogLetter()
    {
        modalPanel.SetActive(true);
        modalPanel.transform.GetChild(0).gameObject.SetActive(false);
        ShowDialog = true;
        LetterOrWord = true;
    }
    /// <summary>
    /// Same as the letter version, but selects the word dialog.
    /// </summary>
    public void ChangeShowDialogWord()
    {
        modalPanel.SetActive(true);
        modalPanel.transform.GetChild(0).gameObject.SetActive(false);
        ShowDialog = true;
        LetterOrWord = false;
    }
    /// <summary>
    /// Clears a slot before a bought letter lands on it: the first tile whose floored position
    /// equals the slot's exactly goes home, loses its placed flag and turns blue. Unlike the other
    /// tests there is no one-unit tolerance here, and an empty slot changes nothing.
    /// </summary>
    public void CheckLetter(GameObject panel)
    {
        for (int i = 1; i <= MAINLETTERS; i++)
        {
            string nameBtn = GameObject.Find("Button" + Convert.ToString(i)).name;
            GameObject btn = GameObject.Find(nameBtn);
            double pX = Math.Floor(panel.transform.position.x);
            double bX = Math.Floor(btn.transform.position.x);
            double pY = Math.Floor(panel.transform.position.y);
            double bY = Math.Floor(btn.transform.position.y);
            if (pX == bX && pY == bY)
            {

                string str = Convert.ToString(nameBtn[nameBtn.Length - 1]);
                string str1 = Convert.ToString(nameBtn[nameBtn.Length - 2]);
                if (str1 != "n")
                {
                    string str2 = str1 + str;
                    btn.transform.position = new Vector2(cooX[Convert.ToInt32(str2) - 1], cooY[Convert.ToInt32(str2) - 1]);
                    PlayerPrefs.SetInt(nameBtn, 0);
                }
                else
                {
                    btn.transform.position = new Vector2(cooX[Convert.ToInt32(str) - 1], cooY[Convert.ToInt32(str) - 1]);
                    PlayerPrefs.SetInt(nameBtn, 0);
                }
                btn.GetComponent<Image>().color = Color.blue;
                break;
            }



        }
    }
    /// <summary>
    /// Returns false when any tile near the slot already shows answer[index], so OpenLetter skips
    /// positions that are already right. An empty slot, or one holding a wrong letter, gives true.
    /// </summary>
    public bool checkRightLetter(GameObject panel, int index)
    {
        for (int i = 1; i <= MAINLETTERS; i++)
        {
            string nameBtn = GameObject.Find("Button" + Convert.ToString(i)).name;
            GameObject btn = GameObject.Find(nameBtn);
            double pX = Math.Floor(panel.transform.position.x);
            double bX = Math.Floor(btn.transform.position.x);
            double pY = Math.Floor(panel.transform.position.y);
            double bY = Math.Floor(btn.transform.position.y);
            if (pX == bX && pY == bY ||
             pX + 1 == bX && pY == bY ||
             pX == bX && pY + 1 == bY ||
             pX == bX + 1 && pY == bY ||
             pX == bX && pY == bY + 1)
            {
                if (btn.GetComponentInChildren<Text>().text == Convert.ToString(answer[index]))
                {
                    return false;
                }
            }

        }
        return true;
    }
    /// <summary>
    /// Extra gate for OpenLetter's chosen rLetter. It walks the slots the same way CheckAnswer does
    /// and returns false in the cases below, and true otherwise.
    /// </summary>
    public bool CheckWord(string rLetter)
    {
        for (int i = 1; i <= count; i++)
        {
            for (int j = 1; j <= MAINLETTERS; j++)
            {
                double ppX = Math.Floor(GameObject.Find("Panel" + Convert.ToString(i)).transform.position.x);
                double ppY = Math.Floor(GameObject.Find("Panel" + Convert.ToString(i)).transform.position.y);
                double pbX = Math.Floor(GameObject.Find("Button" + Convert.ToString(j)).transform.position.x);
                double pbY = Math.Floor(GameObject.Find("Button" + Convert.ToString(j)).transform.position.y);
                if (ppX == pbX && ppY == pbY ||
                    ppX + 1 == pbX && ppY == pbY ||
                    ppX == pbX && ppY + 1 == pbY ||
                    ppX == pbX + 1 && ppY == pbY ||
                    ppX == pbX && ppY == pbY + 1)
                {
                    Button bt = GameObject.Find("Button" + Convert.ToString(j)).GetComponent<Button>();
                    string text = bt.GetComponentInChildren<Text>().text;
                    string strOpenLet = PlayerPrefs.GetString(answer);
                    int number = (int)(char.GetNumericValue(strOpenLet[i - 1]));
                    // A bought position is passed over, and the next slot is tried.
                    if (number == 1)
                    {
                        if (!(ppX == pbX && ppY == pbY ||
                        ppX + 1 == pbX && ppY == pbY ||
                        ppX == pbX && ppY + 1 == pbY ||
                        ppX == pbX + 1 && ppY == pbY ||
                        ppX == pbX && ppY == pbY + 1))
                        {
                            return false;
                        }
                        break;
                    }
                    // A slot already showing rLetter correctly fails the check when rLetter occurs
                    // once in the answer, such as x in box, or when that tile's placed flag is not
                    // 1.
                    if (text == Convert.ToString(answer[i - 1]) && text == rLetter)
                    {
                        int haveChar = 0;
                        for (int k = 0; k < answer.Length; k++)
                        {
                            if (text == Convert.ToString(answer[k]))
                            {
                                haveChar++;
                            }
                        }
                        if (haveChar == 1)
                        {
                            return false;
                        }
                        if (PlayerPrefs.GetInt("Button" + Convert.ToString(j)) != 1)
                        {
                            return false;
                        }
                        break;
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Sends all fourteen tiles to their stored home spots, clears every placed flag and turns the
    /// tiles blue. The bought-letter string under the answer key is left as it is.
    /// </summary>
    public void ResetWord()
    {
        for (int j = 1; j <= MAINLETTERS; j++)
        {
            string nameBt = GameObject.Find("Button" + Convert.ToString(j)).name;
            GameObject bt = GameObject.Find(nameBt);
            string str = Convert.ToString(nameBt[nameBt.Length - 1]);
            string str1 = Convert.ToString(nameBt[nameBt.Length - 2]);
            if (str1 != "n")
            {
                string str2 = str1 + str;
                bt.transform.position = new Vector2(cooX[Convert.ToInt32(str2) - 1], cooY[Convert.ToInt32(str2) - 1]);
                PlayerPrefs.SetInt(nameBt, 0);
            }
            else
            {
                bt.transform.position = new Vector2(cooX[Convert.ToInt32(str) - 1], cooY[Convert.ToInt32(str) - 1]);
                  PlayerPrefs.SetInt(nameBt, 0);
             }

         }
        for (int i = 1; i <= MAINLETTERS; i++)
        {
            GameObject.Find("Button" + Convert.ToString(i)).GetComponent<Image>().color = Color.blue;
        }
    }
    /// <summary>
    /// Buys one random unrevealed, not-yet-correct letter for 10 coins. It draws random positions
    /// until one passes the checks; with every letter already bought it buys nothing.
    /// </summary>
    public void OpenLetter()
    {
        // Needs at least 10 coins and a '0' in the bought string; for example, 1101 still has one
        // position to buy.
        if (PlayerPrefs.GetInt("Score") >= 10 && PlayerPrefs.GetString(answer).Contains("0"))
        {
            bool flag = true;
            System.Random rnd = new System.Random();
            StringBuilder str = new StringBuilder(PlayerPrefs.GetString(answer));

           
            while (flag)
            {

                // index is a zero-based answer position, and its slot is Panel index+1.
                int index = rnd.Next(0, count);
                if (checkRightLetter(GameObject.Find("Panel" + Convert.ToString(index + 1)), index) && Convert.ToString(str[index]) != "1")
                {
                    string letter = Convert.ToString(answer[index]);
                    if (CheckWord(letter))
                    {
                        flag = false;
                        for (int i = 1; i <= MAINLETTERS; i++)
                        {
                            Button bt = GameObject.Find("Button" + Convert.ToString(i)).GetComponent<Button>();

                            // isFree marks a tile free to use: it is either at home, or on a slot
                            // whose letter is wrong.
                            bool isFree = false;
                            for (int j = 1; j <= answer.Length; j++)
                            {

                                GameObject pan = GameObject.Find("Panel" + Convert.ToString(j));
                                double pX = Math.Floor(pan.transform.position.x);
                                double pY = Math.Floor(pan.transform.position.y);
                                double bX = Math.Floor(bt.transform.position.x);
                                double bY = Math.Floor(bt.transform.position.y);
                                if (pX == bX && pY == bY ||
                                    pX + 1 == bX && pY == bY ||
                                    pX == bX && pY + 1 == bY ||
                                    pX == bX + 1 && pY == bY ||
                                    pX == bX && pY == bY + 1)
                                {

                                    if (bt.GetComponentInChildren<Text>().text != Convert.ToString(answer[j - 1]))
                                    {
                                        isFree = true;
                                    }
                                    break;
                                }
                            }
                            // A tile without the placed flag counts as free even when it is away
                            // from home.
                            if (PlayerPrefs.GetInt("Button" + Convert.ToString(i)) != 1)
                            {
                                isFree = true;
                            }
                            // The first free tile carrying the letter wins: CheckLetter clears the
                            // slot, then this tile moves in and is flagged as placed. A tile taken
                            // from another slot leaves that slot empty.
                            if (bt.GetComponentInChildren<Text>().text == letter && isFree)
                            {
                                GameObject pan = GameObject.Find("Panel" + Convert.ToString(index + 1));
                                CheckLetter(pan);
                                bt.transform.position = new Vector2(pan.transform.position.x, pan.transform.position.y);
                                PlayerPrefs.SetInt(bt.name, 1);

                                for (int j = 1; j <= MAINLETTERS; j++)
                                {
                                    GameObject.Find("Button" + Convert.ToString(j)).GetComponent<Image>().color = Color.blue;
                                }
                                break;
                            }



                        }
                        // Marks the position as bought, takes 10 coins, saves, and shows the new
                        // total before checking whether the slots are full.
                        str[index] = '1';
                        PlayerPrefs.SetString(answer, Convert.ToString(str));
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 10);
                        PlayerPrefs.Save();
                        GameObject.Find("ScoreText").GetComponent<Text>().text = Convert.ToString(PlayerPrefs.GetInt("Score"));
                        int numberTrue = 0;
                        for (int i = 1; i <= MAINLETTERS; i++)
                        {
                            numberTrue += PlayerPrefs.GetInt("Button" + Convert.ToString(i));
                        }
                        if (numberTrue == count)
                        {
                            CheckAnswer();
                        }

                    }
                }
            }


        }
    }
    /// <summary>
    /// Buys the whole word for 40 coins. All tiles go home; then, for each answer letter, the first
    /// matching tile not yet on a slot moves to the next slot from Panel1, and the level is scored.
    /// </summary>
    public void OpenWord()
    {
        if (PlayerPrefs.GetInt("Score") >= 40)
        {
            ResetWord();
            // Any tile whose x still lines up with a slot is sent home as well, using the same
            // name-to-number rule as MoveLetter.
            for (int i = 0; i < answer.Length; i++)
            {
                for (int j = 1; j <= MAINLETTERS; j++)
                {
                    float p = GameObject.Find("Panel" + Convert.ToString(i + 1)).transform.position.x;
                    float b = GameObject.Find("Button" + Convert.ToString(j)).transform.position.x;
                    if (p == b || (int)p + 1 == (int)b || (int)p == (int)b)
                    {
                        string nameBtn = GameObject.Find("Button" + Convert.ToString(j)).name;
                        GameObject btn = GameObject.Find(nameBtn);
                        string str = Convert.ToString(nameBtn[nameBtn.Length - 1]);
                        string str1 = Convert.ToString(nameBtn[nameBtn.Length - 2]);
                        if (str1 != "n")
                        {
                            string str2 = str1 + str;
                            btn.transform.position = new Vector2(cooX[Convert.ToInt32(str2) - 1], cooY[Convert.ToInt32(str2) - 1]);

                        }
                        else
                        {
                            btn.transform.position = new Vector2(cooX[Convert.ToInt32(str) - 1], cooY[Convert.ToInt32(str) - 1]);
                        }
                        break;
                    }

                }
            }
            int panIndex = 1;
            for (int i = 0; i < answer.Length; i++)
            {
                for (int j = 1; j <= MAINLETTERS; j++)
                {
                    // panIndex advances only when a tile is placed, and a tile already on a slot
                    // is skipped, so repeated letters such as the two o's in moon take two
                    // different tiles.
                    if (GameObject.Find("Button" + Convert.ToString(j)).GetComponentInChildren<Text>().text == Convert.ToString(answer[i]))
                    {
                        bool isTrue = true;
                        for (int k = 0; k < answer.Length; k++)
                        {
                            float p = GameObject.Find("Panel" + Convert.ToString(k + 1)).transform.position.x;
                            float b = GameObject.Find("Button" + Convert.ToString(j)).transform.position.x;
                            if (p == b || (int)p + 1 == (int)b || (int)p == (int)b)
                            {
                                isTrue = false;
                            }
                        }
                        if (isTrue)
                        {
                            GameObject pan = GameObject.Find("Panel" + Convert.ToString(panIndex));
                            GameObject.Find("Button" + Convert.ToString(j)).transform.position = new Vector2(pan.transform.position.x, pan.transform.position.y);
                            panIndex++;
                            break;
                        }
                    }
                }
            }
            // The coins are taken and the level is scored directly through RightAnswer, without
            // CheckAnswer; the placed flags stay as ResetWord left them.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 40);
            PlayerPrefs.Save();
            RightAnswer();
        }
    }
    /// <summary>
    /// Opens the app's store page, sets Rate to 0 so the prompt no longer appears, and grants 200
    /// coins.
    /// </summary>
    public void RateApp(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.SeldeRix.FourPics_OneWord");
        PlayerPrefs.SetInt("Rate",0);
        PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score") + 200);
        modalRateApp.SetActive(false);
    }
    /// <summary>
    /// Only closes the prompt; with Rate still 1, it returns at the next multiple of ten.
    /// </summary>
    public void RateNotNow(){

        modalRateApp.SetActive(false);
    }
    /// <summary>
    /// Closes the prompt and sets Rate to 0, which RightAnswer treats as never showing it again; no
    /// coins are granted.
    /// </summary>
    public void RateCloseForever(){

        modalRateApp.SetActive(false);
        PlayerPrefs.SetInt("Rate",0);
    }
    public void PlayTrain(){
	}
}
