/*
 * Checks a three-slot puzzle. When every slot holds an article and the voltages read exactly
 * 1.60V, 1.30V and 1.30V, it fires win_proc and then ends the game through the main controller.
 * Any other state does nothing, so the check can be run again after each change.
 */
using UnityEngine;
using UnityEngine.Events;

public class proc_cont : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject proc_1;
    public GameObject proc_2;
    public GameObject proc_3;
    private m_controller m_cont;

    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }

    public UnityEvent win_proc; 

    void Start()
    {
        // This is looked up by name once, so some_changes needs Start to have run first.
        m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void some_changes ()
    {
        if (
            proc_1.GetComponent<set_voltage_hole>().cont_obj != null 
            && proc_2.GetComponent<set_voltage_hole>().cont_obj != null
            && proc_3.GetComponent<set_voltage_hole>().cont_obj != null
            && proc_1.GetComponent<set_voltage_hole>().voltage == 160
            && proc_2.GetComponent<set_voltage_hole>().voltage == 130
            && proc_3.GetComponent<set_voltage_hole>().voltage == 130)
        {
            if (win_proc != null)
            {
                win_proc.Invoke();
            }

            m_cont.game_over();
        }
    }
}
