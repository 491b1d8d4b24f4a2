/*
 * Runs a four-digit clock-setting puzzle. btn_left and btn_right move a cursor over positions 0 to
 * 3 with wraparound. btn_up and btn_dwn change the selected digit through 0 to 9, also with
 * wraparound. Update blinks the block cursor every 0.4 s and redraws the time as two hour digits,
 * a colon and two minute digits. When a press leaves the digits at 2, 1, 3, 0, on_win fires and
 * game_over is called on the m_controller found in Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class set_time : MonoBehaviour
{
    [System.Serializable] public class StringEvent : UnityEvent <string> { }

    public TextMesh disp_cursor;
    public TextMesh disp_time;
    /// <summary>
    /// Found in Start on the object named main_controller. The win branches of btn_up and btn_dwn
    /// call game_over on it.
    /// </summary>
    m_controller m_cont;

    private void Start() {
        disp_cursor.text = "█";

        m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
    }

    float clk2;
    int cur_num;

    /// <summary>
    /// Each digit cycles 0 to 9 on its own, so readings such as 29:99 are reachable.
    /// </summary>
    int h1,h2,m1,m2;

    [Space]
    public UnityEvent on_win;

    // Update is called once per frame
    void Update()
    {
        clk2 +=Time.deltaTime;
        if(clk2 > 0.4f)
        {
            clk2 = 0f;
            if(disp_cursor.gameObject.activeSelf)
            {
                disp_cursor.gameObject.SetActive(false);
            }
            else
            {
                disp_cursor.gameObject.SetActive(true);
            }

        }

        // The offsets of 0, 1, 3 and 4 spaces skip the colon, so position 2 sits under the first
        // minute digit.
        if(cur_num == 0)
        {
            disp_cursor.text = "█";
        }
        if(cur_num == 1)
        {
            disp_cursor.text = " █";
        }
        if(cur_num == 2)
        {
            disp_cursor.text = "   █";
        }
        if(cur_num == 3)
        {
            disp_cursor.text = "    █";
        }

        disp_time.text = h1.ToString()+h2.ToString()+":"+m1.ToString()+m2.ToString();

    }

    public void btn_up()
    {
        if(cur_num == 0)
        {
            h1++;
        }
        if(cur_num == 1)
        {
            h2++;
        }
        if(cur_num == 2)
        {
            m1++;
        }
        if(cur_num == 3)
        {
            m2++;
        }
        // Wraps 9 up to 0. In btn_dwn, 0 wraps down to 9.
        if(h1 > 9) h1 = 0;
        if(h2 > 9) h2 = 0;
        if(m1 > 9) m1 = 0;
        if(m2 > 9) m2 = 0;

        // Checked after every change, so either button can produce the win.
        if(h1 == 2 && h2 == 1 && m1 == 3 && m2 == 0)
        {
            if(on_win != null) on_win.Invoke();
            m_cont.game_over();
        }
    }

    public void btn_dwn()
    {
        if(cur_num == 0)
        {
            h1--;
        }
        if(cur_num == 1)
        {
            h2--;
        }
        if(cur_num == 2)
        {
            m1--;
        }
        if(cur_num == 3)
        {
            m2--;
        }
        if(h1 < 0) h1 = 9;
        if(h2 < 0) h2 = 9;
        if(m1 < 0) m1 = 9;
        if(m2 < 0) m2 = 9;

        if(h1 == 2 && h2 == 1 && m1 == 3 && m2 == 0)
        {
            if(on_win != null) on_win.Invoke();
            m_cont.game_over();
        }
    }

    public void btn_left()
    {
        cur_num -= 1;
        // The cursor wraps between positions 0 and 3 in both directions.
        if(cur_num < 0) cur_num = 3;
    }
    public void btn_right()
    {
        cur_num += 1;
        if(cur_num > 3) cur_num = 0;
    }
}
