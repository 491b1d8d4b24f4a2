/*
 * Drives a pair of lights from two slots. The green light shows when both slots hold articles
 * whose voltages sum to exactly 100, which displays as 1.00V. The red light shows when both are
 * filled with any other sum, and both lights are off while a slot is empty. The first success also
 * reveals the screwdriver and fires hint.
 */
using UnityEngine;
using UnityEngine.Events;

public class stash_cont : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject bt1;
    public GameObject bt2;
    public GameObject g_light;
    public GameObject r_light;
    public GameObject screwdriver;

    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }

    public UnityEvent hint;

    private bool start = true;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void some_change()
    {
        if (bt1.GetComponent<set_voltage_hole>().cont_obj != null &&
            bt2.GetComponent<set_voltage_hole>().cont_obj != null)
        {
            // For example, 40 and 60 pass, while 50 and 60 light red.
            if (bt1.GetComponent<set_voltage_hole>().voltage + bt2.GetComponent<set_voltage_hole>().voltage == 100)
            {
                g_light.SetActive(true);
                r_light.SetActive(false);

                // start is cleared afterwards, so later successes only switch the lights.
                if (start)
                {
                    screwdriver.SetActive(true);

                    if (hint != null)
                    {
                        hint.Invoke();
                    }

                    start = false;
                }
            }
            else
            {
                g_light.SetActive(false);
                r_light.SetActive(true);
            }
        }
        else
        {
            g_light.SetActive(false);
            r_light.SetActive(false);
        }
    }
}
