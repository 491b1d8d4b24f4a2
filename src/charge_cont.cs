using UnityEngine;

public class charge_cont : MonoBehaviour
{
	public GameObject go;
	private bool work;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	/// <summary>
	/// Until this is called, some_change does nothing.
	/// </summary>
	public void set_on(){
		work = true;
		some_change();
	}
	public void some_change(){
		// Voltage is set only when the hole has a cont_obj and charging is on.
		if (go.GetComponent<set_voltage_hole>().cont_obj != null && work){
			go.GetComponent<set_voltage_hole>().voltage = 420;
			go.GetComponent<set_voltage_hole>().set_voltage();
		}
	}
}
