/*
 * Shows a discount panel once this object has been active for over 15 seconds, but only while the
 * Unlockall preference is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscountpanelShow : MonoBehaviour {

 
    float timer = 0;

    public bool showpanel = false;

    public GameObject discountPanel;


    // Use this for initialization
    void Start()
    {
       
    }

    void OnEnable()
    {
        showpanel = false;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
       // A missing Unlockall key reads as 0, so the panel can still appear.
       if(PlayerPrefs.GetInt("Unlockall") == 0)
        {
            if (gameObject.activeSelf)
            {
                if (!showpanel)
                {

                    timer += Time.deltaTime;

                    if (timer > 15)
                    {
                        showpanel = true;
                        discountPanel.SetActive(true);
                        timer = 0;
                    }
                }
            }
        }

        // The timer is held at 0 while the panel is open, so counting restarts after it closes.
        if (discountPanel.activeSelf)
        {
            timer = 0;
        }
       
    }



    public void closepanel()
    {
        // Clearing the flag lets the panel reappear after another 15 seconds.
        showpanel = false;
        discountPanel.SetActive(false);
        timer = 0;
    }

 

    void OnDisable()
    {
        timer = 0;
    }
}
