/*
 * Drives a four-digit TextMesh display in three steps: connect the cable, switch the power on,
 * then start the run. While the run is active, Update shows random digits each frame. The digits
 * settle one at a time to fixed values at 2, 4, 6 and 8 seconds, after which on_stop_brute fires.
 */
using UnityEngine;

public class brute_controller : MonoBehaviour {

    public GameObject table;

    private TextMesh txt;

    private bool power_state;

    private bool cable_state;

    private bool brute;

    /// <summary>
    /// Seconds since the run began; it is never reset, so a second run shows the fixed digits and
    /// stops on its first frame.
    /// </summary>
    private float brute_clk;

    public UnityEngine.Events.UnityEvent on_brute;
    public UnityEngine.Events.UnityEvent on_stop_brute;

    // Use this for initialization
    void Start () {
        txt = table.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		
        if (brute){
            int digit1 = 5;
            int digit2 = 1;
            int digit3 = 9;
            int digit4 = 7;

            brute_clk += Time.deltaTime;

            if (brute_clk < 2){
                digit1 = Random.Range(0, 9);
            }

            if (brute_clk < 4){
                digit2 = Random.Range(0, 9);
            }

            if (brute_clk < 6){
                digit3 = Random.Range(0, 9);
            }

            if (brute_clk < 8){
                digit4 = Random.Range(0, 9);
            }
            


            txt.text = digit1.ToString() + digit2.ToString() + digit3.ToString() + digit4.ToString();

            // At exactly 8 seconds all the digits are fixed, but the run ends only on a frame past
            // 8.
            if (brute_clk > 8){
                brute = false;
                if (on_stop_brute != null)
                    on_stop_brute.Invoke();
            }

        }

	}

    public void cable_connect(){
        cable_state = true;
        if (!brute){
            txt.text = "off";
        }
    }

    public void power_press(){
        // Power toggles only after cable_connect, and the text changes only while no run is
        // active, so it never overwrites the scrolling digits.
        if (cable_state){
            if (!power_state){
                power_state = true;
                if (!brute){
                    txt.text = "on";
                }
            }else{
                power_state = false;
                if (!brute){
                    txt.text = "off";
                }
            }
        }
    }

    public void brute_on(){
        if (cable_state && power_state){
            if (!brute){
                brute = true;
                if (on_brute != null)
                    on_brute.Invoke();
            }
        }
    }

    [System.Serializable]
    public class StringEvent : UnityEngine.Events.UnityEvent<string>{}
}
