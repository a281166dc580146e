/*
 * Seeds saved progress on the first run and scales the main menu text. If Score is missing, Start
 * reads the settings text resource and stores each line as an integer in PlayerPrefs, then shows
 * Score. Fourteen Button flags are zeroed and Rate is set to 1 only when their keys are absent.
 * Font sizes follow Global.W, with smaller ratios at widths up to 320.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigScore : MonoBehaviour
{
    public GameObject ScoreText;
    
    void Start()
    {
        // в самый первый запуск игры (при удалении и загрузке заново)
        if (!PlayerPrefs.HasKey("Score"))
        {
            TextAsset configAsset = Resources.Load("Text/settings") as TextAsset;
            // Each line must read "key:value". For example, "Score:100" becomes key Score with
            // value 100.
            string[] configText = configAsset.text.Split("\n"[0]);
            foreach (string line in configText)
            {
                // The key is the text before the first colon. The value is parsed from the text
                // after the last colon.
                var key = line.Remove(line.IndexOf(':'), line.Length - line.IndexOf(':'));
                var value = System.Convert.ToInt32(line.Substring(line.LastIndexOf(":")+1));
                PlayerPrefs.SetInt(key, value);
            }
            ScoreText.GetComponent<Text>().text = System.Convert.ToString(PlayerPrefs.GetInt("Score"));
        }
        // в остальное время
        else
        {
            ScoreText.GetComponent<Text>().text = System.Convert.ToString(PlayerPrefs.GetInt("Score"));
        }

        // сохраняем значения нажатых кнопок подсказок
        if (!PlayerPrefs.HasKey("Button1"))
        {
            // Only Button1 is checked, so the keys Button1 through Button14 are all written
            // together on the first run.
            for (int i = 1; i <= 14; i++)
            {
                PlayerPrefs.SetInt("Button" + System.Convert.ToString(i), 0);
            }
        }

        // обновляем свойства интервейса: размер шрифта и т.д.      
        try
        {
            // If any of these objects is missing from the scene, the exception is swallowed and
            // the remaining sizes in this block are skipped.
            GameObject.Find("CaptionGame4Photo").GetComponent<Text>().fontSize = (int)System.Math.Round(Global.W / 6.0, 0);
            GameObject.Find("CaptionGame1Word").GetComponent<Text>().fontSize = (int)System.Math.Round(Global.W / 6.0, 0);
            if (Global.W <= 320)
            {            
                // At widths up to 320 the play button uses W/16, so 320 gives 20. Wider screens
                // use W/12, so 480 gives 40.
                GameObject.Find("ButtonPlay").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 16.0, 0);
            }
            else
            {
                GameObject.Find("ButtonPlay").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 12.0, 0);
            }
            GameObject.Find("ScoreText").GetComponent<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        }
        catch
        {
        }

        // динамический размер шрифта для текста с баллами
        if (Global.W <= 320)
        {
            // This sizing runs outside the try block and overrides the ScoreText size set there.
            // At 320, W/18 is 17.78, which rounds to 18.
            GameObject.Find("ScoreText").GetComponent<Text>().fontSize = (int)System.Math.Round(Global.W / 18.0, 0);
        }
        else
        {
            GameObject.Find("ScoreText").GetComponent<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        }

        // самый первый запуск приложения
        if (!PlayerPrefs.HasKey("Rate"))
        {
            // Rate is only created when absent, so any value stored later is kept.
            PlayerPrefs.SetInt("Rate", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
