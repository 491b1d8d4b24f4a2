/*
 * Implements a code lock with a four-digit display. Each digit method stores a digit and redraws
 * the display, and once four digits are in, Update waits one second before comparing the entry
 * with right_code. A match invokes on_code_true and, when end_level is set, ends the game through
 * the main controller. A mismatch invokes on_code_false, and in either case the entry clears back
 * to dashes. Digits are ignored until power_on is called.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class panel_controller : MonoBehaviour
{
    public GameObject display_text;

    private TextMesh txt;

    /// <summary>
    /// Entered digits; slot 4 only receives a fifth press made during the one-second wait.
    /// </summary>
    private int[] numbers = new int[6];

    private bool power;

    /// <summary>
    /// Slot the next digit goes to, from 0 to 4.
    /// </summary>
    private int cur_numb;

    private int num;

    private bool refresh_timer;

    private float time_refresh;

    private bool set_next_numb;

    public String right_code;

    private m_controller m_cont;

    public bool end_level;

    public UnityEvent on_code_true;

    public UnityEvent on_code_false;

    // Start is called before the first frame update

    void Start()
    {
        // Needs an object named main_controller carrying m_controller.
        m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
        txt = display_text.GetComponent<TextMesh>();
    }



    // Update is called once per frame
    void Update()
    {
        if (refresh_timer)
        {
            time_refresh = time_refresh + Time.deltaTime;
            if (time_refresh > 1.0f)
            {
                // right_code must begin with four digit characters: a shorter string makes
                // Substring throw, and a non-digit makes Int32.Parse throw.
                if ((numbers[0] == Int32.Parse(right_code.Substring(0, 1))) && (numbers[1] == Int32.Parse(right_code.Substring(1, 1))) && (numbers[2] == Int32.Parse(right_code.Substring(2, 1))) && (numbers[3] == Int32.Parse(right_code.Substring(3, 1))))
                {
                    if (on_code_true!=null)
                    {
                        on_code_true.Invoke();
                    }
                    if (end_level)
                    {
                      m_cont.game_over();
                    }
                } else
                {
                    if (on_code_false!=null)
                    {
                        on_code_false.Invoke();
                    }
                }
                // With cur_numb at 0 and set_next_numb false, refresh_table only rewrites slot 0
                // and shows four dashes.
                cur_numb = 0;
                time_refresh = 0.0f;
                refresh_timer = false;
                refresh_table();
            }
        } else
        {
            // Keeps the delay at zero while no check is pending.
            time_refresh = 0.0f;
        }
        
    }

    public void power_on()
    {
        power = true;
        txt.text = "----";
    }

    void refresh_table()
    {
        // Any call restarts the one-second wait. A fifth digit pressed during that second goes to
        // slot 4, wraps cur_numb to 0 and blanks the display, while the check still reads the
        // first four slots.
        time_refresh = 0.0f;
        refresh_timer = false;
        if (power)
        {
            String n1 = "-";
            String n2 = "-";
            String n3 = "-";
            String n4 = "-";

            numbers[cur_numb] = num;

            if (set_next_numb)
            {
                set_next_numb = false;
                cur_numb++;
            }


            if (cur_numb > 3)
            {
                if (!refresh_timer)
                {
                    refresh_timer = true;
                }
            }

            if (cur_numb > 4)
            {
                cur_numb = 0;
            }

            // Digits entered so far are shown in order and the rest as dashes; for example, after
            // 7 and 2 the display reads 72--.
            if (cur_numb > 0)
            {
                n1 = numbers[0].ToString();
            } 
            if (cur_numb > 1)
            {
                n2 = numbers[1].ToString();
            }

            if (cur_numb > 2)
            {
                n3 = numbers[2].ToString();
            }
            if (cur_numb > 3)
            {
                n4 = numbers[3].ToString();
            }

            txt.text = n1 + n2 + n3 + n4;
        }
    }

    /// <summary>
    /// Each digit method differs only in the value it puts in num.
    /// </summary>
    public void set_numb_1()
    {
        num = 1;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_2()
    {
        num = 2;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_3()
    {
        num = 3;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_4()
    {
        num = 4;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_5()
    {
        num = 5;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_6()
    {
        num = 6;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_7()
    {
        num = 7;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_8()
    {
        num = 8;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_9()
    {
        num = 9;
        set_next_numb = true;
        refresh_table();
    }


    public void set_numb_0()
    {
        num = 0;
        set_next_numb = true;
        refresh_table();
    }

    [Serializable]
    public class StringEvent : UnityEvent<string> { }
}
