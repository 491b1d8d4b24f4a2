/*
 * Runs an eight-bit code panel. After power_on, clk_bits moves a cursor across the bits and
 * inv_bits flips the bit under the cursor. Each change redraws the bits and the cursor through
 * refresh_bits. When the bits add up to 163, the on_code_true event fires a single time.
 */
using UnityEngine;

public class bit_code : MonoBehaviour {

    private bool[] bit_state = new bool[8];

    private int current_bit;

    public GameObject[] bit_data;

    public GameObject[] bit_sel;

    public UnityEngine.Events.UnityEvent on_code_true;

    private bool power_state;

    /// <summary>
    /// Latch that keeps on_code_true from firing more than once.
    /// </summary>
    private bool work;

    private int code_value;

    /// <summary>
    /// Redraws the bits and rebuilds code_value from scratch. Bit i adds 2^i; for example, bits 0
    /// and 1 set give 3.
    /// </summary>
    void refresh_bits(){
        // bit_data and bit_sel must each hold at least eight objects.
        if (!power_state){
            for (int i=0; i<8; i++){
                bit_data[i].SetActive(false);
                bit_sel[i].SetActive(false);
            }
        }else{
            code_value = 0;

            for (int i=0; i<8; i++){
                if (bit_state[i]){
                    bit_data[i].SetActive(true);
                }else{
                    bit_data[i].SetActive(false);
                }

                if (current_bit == i){
                    bit_sel[i].SetActive(true);
                }else{
                    bit_sel[i].SetActive(false);
                }



                if (bit_state[i]){
                    code_value += 1 << i;
                }
            }



            if (code_value == 163 && !work){
                if (on_code_true != null){
                    on_code_true.Invoke();
                }

                work = true;
            }
        
        }
    }

    public void clk_bits(){

        // Before power_on, clicks and toggles are ignored.
        if (power_state){
            // The cursor wraps from 7 back to 0.
            current_bit++;

            if (current_bit > 7){
                current_bit = 0;
            }

            refresh_bits();
        }

    }

    public void inv_bits(){
        if (power_state){
            if (!bit_state[current_bit]){
                bit_state[current_bit] = true;
            }else{
                bit_state[current_bit] = false;
            }

            refresh_bits();
        }
    }

    public void power_on(){
        // Nothing in this class clears power_state once it is set.
        power_state = true;
        refresh_bits();
    }

	void Start () {
        
	}
	
	void Update () {
		
	}

    [System.Serializable]
    public class StringEvent : UnityEngine.Events.UnityEvent<string>{}
}
