/*
 * Fills the four photo slots of a level. The first slot gets photo_1 from the Resources folder of
 * the current category and level number. The other three get a shared placeholder sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigLevel : MonoBehaviour
{
    public GameObject photo1;
    public GameObject photo2;
    public GameObject photo3;
    public GameObject photo4;

    void Start()
    {
        // устанавливаем фото
        photo1.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/" + Global.NameCategory + "/" + Global.NumberLevel + "/photo_1");
        photo2.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/vopros");
        photo3.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/vopros");
        photo4.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/vopros");
    }

    void Update()
    {
    }
}
