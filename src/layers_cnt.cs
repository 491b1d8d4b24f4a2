/*
 * Handles a switch panel spread over four layers. press_left and press_right step current_layer,
 * show only that layer and hide the arrow at either end. dc_power turns main_switch on and
 * compares thirteen btn_switch statuses with a fixed pattern: any mismatch shows burn, and a full
 * match fires on_win. dc_crush turns main_switch off, sets every switch back to true and calls
 * refresh on each one.
 */
using UnityEngine;
using UnityEngine.Events;

public class layers_cnt : MonoBehaviour
{
    [System.Serializable] public class StringEvent : UnityEvent <string> { }

    public GameObject ar_left,ar_right;
    public GameObject[] layers;
    public btn_switch[] switches;
    public GameObject burn;

    public GameObject main_switch;

    /// <summary>
    /// Starts at 0. Only indices 0 to 3 map to layers.
    /// </summary>
    int current_layer;

    /// <summary>
    /// Expected switch_satus for each index of switches, which must hold at least 13 entries.
    /// </summary>
    bool[] res = new bool[13]{false,true,false,true,false,true,false,false,false,true,false,false,true};

    [Space]
    public UnityEvent on_win;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void press_left()
    {
        current_layer -= 1;
        // The right arrow hides at layer 3 and the left arrow at layer 0. Both show on layers 1
        // and 2.
        if(current_layer > 2)
        {
            ar_right.SetActive(false);
        }
        else
        {
            ar_right.SetActive(true);
        }
        if(current_layer < 1)
        {
            ar_left.SetActive(false);
        }
        else
        {
            ar_left.SetActive(true);
        }

        // Exactly one of the four layers stays active: the one matching current_layer.
        for(int i = 0; i < 4; i++)
        {
            if(i == current_layer)
            {
                layers[i].SetActive(true);
            }
            else
            {
                layers[i].SetActive(false);
            }
        }
    }

    public void press_right()
    {
        current_layer += 1;
        if(current_layer > 2)
        {
            ar_right.SetActive(false);
        }
        else
        {
            ar_right.SetActive(true);
        }
        if(current_layer < 1)
        {
            ar_left.SetActive(false);
        }
        else
        {
            ar_left.SetActive(true);
        }
        for(int i = 0; i < 4; i++)
        {
            if(i == current_layer)
            {
                layers[i].SetActive(true);
            }
            else
            {
                layers[i].SetActive(false);
            }
        }
    }

    public void dc_power()
    {
        main_switch.SetActive(true);

        bool iswin = true;

        // Every switch is compared, with no early exit on the first mismatch.
        for(int i = 0; i < 13; i++)
        {
            if(switches[i].switch_satus != res[i])
            {
                iswin = false;
            }
        }

        if(!iswin)
        {
            burn.SetActive(true);
        }
        else
        {
            if(on_win != null) on_win.Invoke();
        } 
    }

    public void dc_crush()
    {
        main_switch.SetActive(false);
        for(int i = 0; i < 13; i++)
        {
            // Each status is set to true regardless of the pattern, and that switch's refresh is
            // called right after.
            switches[i].switch_satus = true;
            switches[i].refresh();            
        }
    }
}
