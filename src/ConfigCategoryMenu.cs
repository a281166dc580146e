/*
 * Sizes and labels the category buttons when the scene starts, and returns to the main menu on the
 * back key. Start sets each button's font from Global.W and shows the count saved under that
 * category's name as a score out of 40. Update starts a single fade coroutine on the first Escape
 * press. The coroutine fades the canvas out and then loads MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class ConfigCategoryMenu : MonoBehaviour
{
    private void Start()
    {

        // Every button's font is Global.W/20 rounded. A width of 480 gives 24, and 330 gives 16.5,
        // which Math.Round rounds to the even value 16.
        GameObject.Find("BtnNature").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        // The PlayerPrefs key matches the shown category word. A key never saved reads as 0, which
        // gives "Nature 0/40".
        GameObject.Find("BtnNature").GetComponentInChildren<Text>().text = "Nature " + PlayerPrefs.GetInt("Nature") + "/40";
        GameObject.Find("BtnEmotions").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        GameObject.Find("BtnEmotions").GetComponentInChildren<Text>().text = "Emotions " + PlayerPrefs.GetInt("Emotions") + "/40";
        GameObject.Find("BtnCities").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        GameObject.Find("BtnCities").GetComponentInChildren<Text>().text = "Cities " + PlayerPrefs.GetInt("Cities") + "/40";
        GameObject.Find("BtnCountries").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        GameObject.Find("BtnCountries").GetComponentInChildren<Text>().text = "Countries " + PlayerPrefs.GetInt("Countries") + "/40";
        GameObject.Find("BtnScience").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        GameObject.Find("BtnScience").GetComponentInChildren<Text>().text = "Science " + PlayerPrefs.GetInt("Science") + "/40";
        GameObject.Find("BtnTechnics").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        GameObject.Find("BtnTechnics").GetComponentInChildren<Text>().text = "Technics " + PlayerPrefs.GetInt("Technics") + "/40";
        GameObject.Find("BtnOther").GetComponentInChildren<Text>().fontSize = (int)System.Math.Round(Global.W / 20.0, 0);
        GameObject.Find("BtnOther").GetComponentInChildren<Text>().text = "Other " + PlayerPrefs.GetInt("Other") + "/40";
    }

    // Set by the first back key, so that one fade runs.
    private bool fading;

    private void Update()
    {
        // Without the fading check, each further press would start another coroutine while the
        // first one is still running.
        if (Input.GetKeyDown(KeyCode.Escape) && !fading)
        {
            fading = true;
            StartCoroutine(DoFade());
        }
    }

    private IEnumerator DoFade()
    {
        CanvasGroup canvasGroup = GameObject.Find("Canvas").GetComponent<CanvasGroup>();
        while (canvasGroup.alpha > 0)
        {
            // Alpha drops by 2 per second, so a fully visible canvas fades out in about half a
            // second, whatever the frame rate.
            canvasGroup.alpha -= Time.deltaTime * 2f;
            yield return null;
        }

        // Turning interaction off stops clicks on the faded buttons before SceneManager swaps in
        // MainMenu.
        canvasGroup.interactable = false;
        SceneManager.LoadScene("MainMenu");
        yield return null;
    }
}
