using UnityEngine;


public class cogs_cont : MonoBehaviour
{
	[System.Serializable] public class StringEvent : UnityEngine.Events.UnityEvent<string> {}
	public UnityEngine.Events.UnityEvent win_st;
	private bool finish;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	/// <summary>
	/// Fires win_st at most once, and only when a cont_obj is present and the voltage is exactly
	/// the 420 that charge_cont sets.
	/// </summary>
	public void some_change(){
		if (GetComponent<set_voltage_hole>().cont_obj != null && GetComponent<set_voltage_hole>().voltage == 420 && !finish){
			if(win_st != null) win_st.Invoke();
			finish = true;
		}
	}
}
