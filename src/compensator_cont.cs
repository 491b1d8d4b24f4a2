/*
 * Balances two slots: once both hold an article, it sets each slot's voltage to the integer
 * average and shows it at once. The new value is also written into the held articles. This runs
 * only when some_changes is called, because Start and Update do nothing.
 */
using UnityEngine;

public class compensator_cont : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject comp_one;
    public GameObject comp_two;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void some_changes()
    {
        if (comp_one.GetComponent<set_voltage_hole>().cont_obj != null 
            && comp_two.GetComponent<set_voltage_hole>().cont_obj != null)
        {
            int art_one = comp_one.GetComponent<set_voltage_hole>().voltage;
            int art_two = comp_two.GetComponent<set_voltage_hole>().voltage;
            // Integer division drops the remainder, so 150 and 125 give 137.
            int average = (art_one + art_two) / 2;

            comp_one.GetComponent<set_voltage_hole>().voltage = average;
            comp_two.GetComponent<set_voltage_hole>().voltage = average;
            comp_one.GetComponent<set_voltage_hole>().set_voltage();
            comp_two.GetComponent<set_voltage_hole>().set_voltage();
        }
    }
}
