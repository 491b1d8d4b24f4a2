/*
 * Runs a button-order puzzle. press_btn checks each pressed id against a fixed twelve-step order:
 * a correct press hides that button, and a wrong one shows them all again. It then redraws the
 * progress text. Once all twelve are matched, it swaps article_na for article_activ and fires
 * hint1. complete fires on_win and hint2, then a coroutine swaps sublevel1_go for sublevel2_go
 * after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class cont_btns_lv5 : MonoBehaviour
{
    [System.Serializable] public class StringEvent : UnityEvent <string> { }

    public GameObject[] buttons;

    int count;
    /// <summary>
    /// The entry at index count is the button id expected next.
    /// </summary>
    int[] right_sequence = new int[12]{8,4,9,2,1,5,0,10,6,7,11,3};

    public TextMesh tx_percent_progress;
    public TextMesh tx_percent;

    public GameObject article_na;
    public GameObject article_activ;

    public GameObject sublevel1_go;
    public GameObject sublevel2_go;

    [Space]
    public UnityEvent on_win;
    public UnityEvent hint1,hint2;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void press_btn(int btn_id)
    {

        if(right_sequence[count] == btn_id)
        {
            count += 1;
            buttons[btn_id].SetActive(false);           
        }
        else
        {
            // A wrong press restarts from the first step and shows every button again.
            count = 0;
            for(int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetActive(true);
            }
        } 

        tx_percent_progress.text = string.Empty;
        // Divides by 13, so 12 correct presses show (int)(12/13f*100) = 92%. Only complete writes
        // 100%.
        tx_percent.text = "Completed "+(int)(count/13f*100)+"%";

        // Draws thirteen cells, with the first count cells solid. For example, count 3 gives three
        // solid cells and ten shaded ones.
        for(int i = 0; i < 13; i++)
        {
            if(count <= i)
            {
                tx_percent_progress.text += "▒";
            }
            else
            {
                tx_percent_progress.text += "█"; }
        }
        
        if(count > 11)
        {
            article_na.SetActive(false);
            article_activ.SetActive(true);

            if(hint1 != null) hint1.Invoke();
        }     
    }

    public void complete()
    {
        tx_percent.text = "Completed 100%";

        if(on_win != null) on_win.Invoke();
        if(hint2 != null) hint2.Invoke();

        StartCoroutine (next_sublevel ());
    }

    IEnumerator next_sublevel()
    {
        yield return new WaitForSeconds (2);


        sublevel2_go.SetActive(true);
        sublevel1_go.SetActive(false);
    }
}
