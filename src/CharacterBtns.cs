/*
 * Sets three button images to one of three sprite sets chosen by a saved vehicle index. Awake
 * registers the first instance as a static reference, and Start loads the index, forces it to 2 on
 * level 1, then applies the set once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterBtns : MonoBehaviour
{

    public static CharacterBtns instance;

    public GameObject robottotank_Car, robottojet_Heli, robottolion_Dragon;

    public Sprite tanktransform, cartransform, dragontransform, jetransform, helitransform, liontransform, spacetransform, rhinotransform;

    int vIndex;

    void Awake()
    {
        // Later instances leave the static reference pointing at the first.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // An unsaved key reads as 0, which gives the tank, jet and lion sprites.
        vIndex = PlayerPrefs.GetInt("VehicleIndex");

        if (GameManager.instance.levelNo == 1) 
        {
            vIndex = 2;
        }

        SelectBtn();
    }

    void SelectBtn()
    {
        if(vIndex == 0)
        {
            robottotank_Car.GetComponent<Image>().sprite = tanktransform;
            robottojet_Heli.GetComponent<Image>().sprite = jetransform;
            robottolion_Dragon.GetComponent<Image>().sprite = liontransform;

        }else if(vIndex == 1)
        {
            robottotank_Car.GetComponent<Image>().sprite = cartransform;
            robottojet_Heli.GetComponent<Image>().sprite = helitransform;
            robottolion_Dragon.GetComponent<Image>().sprite = dragontransform;
        }
        else
        {
            // Index 2 and any value other than 0 or 1 use this set.
            robottotank_Car.GetComponent<Image>().sprite = tanktransform;
            robottojet_Heli.GetComponent<Image>().sprite = spacetransform;
            robottolion_Dragon.GetComponent<Image>().sprite = rhinotransform;
        }
    }
}
