/*
 * Runs a 6 by 6 sliding-line puzzle: the player picks a start cell, then sends a green line that
 * advances one cell every 0.1 seconds in a chosen direction until an edge, a red cell or its own
 * trail stops it. A level is won when every cell is green or red. State moves through the mode
 * field: 3 while picking the start cell, 0 while waiting for a direction, 1 while the line slides,
 * and 2 while the trail is erased cell by cell. The public turn, OK and reset methods only change
 * mode, cursor and orient, while Update does the timed work and mirrors both bool grids onto the
 * instantiated markers each frame. load_level builds each of six layouts and hands off to the main
 * controller after the last one.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class m_g_cont : MonoBehaviour
{

    public GameObject green_element;

    /// <summary>
    /// Green markers indexed [x, y]; Start places x rightward and y downward in steps of 0.535
    /// world units, so y index 0 is the top row.
    /// </summary>
    private GameObject[,] green_grid = new GameObject[6, 6];
    public GameObject red_element;

    /// <summary>
    /// Red markers sit at the same x and y as the green ones, but at z -1.0 instead of -1.5.
    /// </summary>
    private GameObject[,] red_grid = new GameObject[6, 6];

    public GameObject grid;

    /// <summary>
    /// Cursor cell: the chosen start cell in mode 3, then the head of the green line while it
    /// slides.
    /// </summary>
    private int cur_pos_x;
    private int cur_pos_y;

    private bool active_panel;

    /// <summary>
    /// Cells covered by the green line; they stop further sliding and count toward the win.
    /// </summary>
    private bool[,] cur_mass = new bool[6, 6];

    /// <summary>
    /// Red cells placed by load_level; sliding never enters them, and btn_ok will not start on one.
    /// </summary>
    private bool[,] cur_red_mass = new bool[6, 6];

    /// <summary>
    /// Whether the cursor cell's green marker is shown this frame; it is flipped to make the cursor
    /// blink.
    /// </summary>
    private bool cur_state_dot;

    private float d_time;

    /// <summary>
    /// 3 = choosing the start cell, 0 = waiting for a direction, 1 = sliding, 2 = erasing the
    /// trail.
    /// </summary>
    private int mode;

    /// <summary>
    /// Slide direction: 0 decreases x, 1 increases y, 2 increases x, 3 decreases y.
    /// </summary>
    private int orient = 1;

    /// <summary>
    /// Set by the 0.1 second timer and cleared at the end of Update, so each tick drives at most
    /// one step of mode 1 or mode 2.
    /// </summary>
    private bool refresh;

    private float refresh_time;

    /// <summary>
    /// Scan position of the erase pass in mode 2, walking along x first, then down y.
    /// </summary>
    private int res_x;
    private int res_y;

    /// <summary>
    /// Index of the layout load_level builds; the value 6 ends the game.
    /// </summary>
    private int current_level;

    /// <summary>
    /// Scratch flags for the stuck test in mode 1; they are set and cleared within the same tick.
    /// </summary>
    private bool left_block;
    private bool right_block;
    private bool up_block;
    private bool down_block;


    /// <summary>
    /// indicators[i] is lit once level i is passed; it needs at least six entries because
    /// load_level indexes up to 5.
    /// </summary>
    public GameObject[] indicators;

    public GameObject btn_ok_obj;

    private m_controller m_cont;

    public UnityEvent sound_el;
    public UnityEvent sound_win;

    void Start()
    {
        for (int x = 0; x < 6; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                // Markers are created and placed only here; afterwards the code just toggles them
                // on and off.
                green_grid[x, y] = Instantiate(green_element, gameObject.transform);
                green_grid[x, y].transform.position = new Vector3(-2.118f + (x * 0.535f), 2.509f - (y * 0.535f), -1.5f);
                green_grid[x, y].SetActive(false);

                red_grid[x, y] = Instantiate(red_element, gameObject.transform);
                red_grid[x, y].transform.position = new Vector3(-2.118f + (x * 0.535f), 2.509f - (y * 0.535f), -1.0f);
                red_grid[x, y].SetActive(false);
            }
        }
        // Needs an object named main_controller carrying m_controller; it is used only to end the
        // game after the last level.
        m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();

        mode = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs, not even drawing, until set_active sets this flag.
        if (active_panel)
        {
            // The tick timer runs in every mode except 0, but only modes 1 and 2 consume refresh.
            if (mode != 0)
            {
                refresh_time = refresh_time + Time.deltaTime;
                if (refresh_time > 0.1f)
                {
                    refresh = true;
                    refresh_time = 0.0f;
                }
            }

            if (mode == 1)
            {
                if (refresh)
                {
                    if (sound_el!=null) { sound_el.Invoke(); }
                    // Each direction branch steps into the next cell only if that cell is inside
                    // the grid and is neither green nor red. Otherwise the slide ends: mode
                    // returns to 0 and the cursor stays on the last cell reached.
                    if (orient == 0)
                    {
                        if ((cur_pos_x - 1) >= 0)
                        {
                            if ((!cur_mass[cur_pos_x - 1, cur_pos_y]) && (!cur_red_mass[cur_pos_x - 1, cur_pos_y]))
                            {
                                cur_mass[cur_pos_x - 1, cur_pos_y] = true;
                                cur_pos_x--;
                            }
                            else
                            {
                                mode = 0;
                            }
                        }
                        else
                        {
                            mode = 0;
                        }
                    }
                    if (orient == 3)
                    {
                        if ((cur_pos_y - 1) >= 0)
                        {
                            if ((!cur_mass[cur_pos_x, cur_pos_y - 1]) && (!cur_red_mass[cur_pos_x, cur_pos_y - 1]))
                            {
                                cur_mass[cur_pos_x, cur_pos_y - 1] = true;
                                cur_pos_y--;
                            }
                            else
                            {
                                mode = 0;
                            }
                        }
                        else
                        {
                            mode = 0;
                        }
                    }
                    if (orient == 2)
                    {
                        if ((cur_pos_x + 1) < 6)
                        {
                            if ((!cur_mass[cur_pos_x + 1, cur_pos_y]) && (!cur_red_mass[cur_pos_x + 1, cur_pos_y]))
                            {
                                cur_mass[cur_pos_x + 1, cur_pos_y] = true;
                                cur_pos_x++;
                            }
                            else
                            {
                                mode = 0;
                            }
                        }
                        else
                        {
                            mode = 0;
                        }
                    }
                    if (orient == 1)
                    {
                        if ((cur_pos_y + 1) < 6)
                        {
                            if ((!cur_mass[cur_pos_x, cur_pos_y + 1]) && (!cur_red_mass[cur_pos_x, cur_pos_y + 1]))
                            {
                                cur_mass[cur_pos_x, cur_pos_y + 1] = true;
                                cur_pos_y++;
                            }
                            else
                            {
                                mode = 0;
                            }
                        }
                        else
                        {
                            mode = 0;
                        }
                    }
                    //check_final
                    bool win = true;
                    for (int x = 0; x < 6; x++)
                    {
                        for (int y = 0; y < 6; y++)
                        {
                            if (!cur_mass[x, y])
                            {
                                if (!cur_red_mass[x, y]) {
                                    win = false;
                                }
                            }

                        }
                    }

                    if (win)
                    {
                        cur_mass[0, 0] = false;
                        cur_red_mass[0, 0] = false;
                        // load_level, called just below, clears both grids and sets mode 3, so
                        // play resumes from start-cell choice on the next level.
                        reset_grid();
                        if (sound_win!=null) { sound_win.Invoke(); }
                        current_level = current_level + 1;
                        load_level();
                    }


                    // Stuck test: a side counts as blocked at the grid edge or when the
                    // neighbouring cell is green or red.
                    if ((cur_pos_x-1)<0)
                    {
                         left_block = true;

                    } else
                    {
                        if ((cur_mass[cur_pos_x - 1, cur_pos_y]) || (cur_red_mass[cur_pos_x - 1, cur_pos_y]))
                        {
                            left_block = true;
                        }

                    }

                    if ((cur_pos_x + 1) > 5)
                    {
                        right_block = true;
           
                    } else
                    {
                        if ((cur_mass[cur_pos_x + 1, cur_pos_y]) || (cur_red_mass[cur_pos_x + 1, cur_pos_y]))
                        {
                            right_block = true;
                        }

                    }
                    if ((cur_pos_y - 1) < 0)
                    {
                        up_block = true;
                    } else
                    {
                        if ((cur_mass[cur_pos_x, cur_pos_y - 1]) || (cur_red_mass[cur_pos_x, cur_pos_y - 1]))
                        {
                            up_block = true;
                        }
                    }

                    if ((cur_pos_y + 1) > 5)
                    {
                        down_block = true;

     
                    } else
                    {
                        if ((cur_mass[cur_pos_x, cur_pos_y + 1]) || (cur_red_mass[cur_pos_x, cur_pos_y + 1]))
                        {
                            down_block = true;
                        }
                    }

                    // reset_grid acts only in mode 0, so nothing happens while the line has just
                    // moved. On the next tick the move fails, mode becomes 0, this test fires
                    // again and the erase starts.
                    if (right_block && left_block && down_block && up_block)
                    {
                        reset_grid();
                    }

                
                    // These must be cleared here because the code above only ever sets them to
                    // true.
                    left_block = false;
                    right_block = false;
                    up_block = false;
                    down_block = false;
                }
                
            }

            if (mode == 2)
            {

                if (refresh)
                {

                    // Each tick clears the current scan cell, then scans forward to the next green
                    // cell, clears it too and leaves res_x on it. For example, from (0,0) with the
                    // next green cell at (3,0), cells (0,0) and (3,0) go off and the scan resumes
                    // at (4,0).
                    cur_mass[res_x, res_y] = false;

                    if (cur_mass[res_x, res_y] == false)
                    {
                        while (true)
                        {
                            res_x++;
                            if (res_x > 5)
                            {
                                res_x = 0;
                                res_y++;
                                if (res_y > 5)
                                {
                                    // The scan is past the last row, so it stops before indexing
                                    // row 6.
                                    break;
                                }

                            }

                            if (cur_mass[res_x, res_y])
                            {
                                cur_mass[res_x, res_y] = false;
                                break;
                            }

                        }
                    }
                    res_x++;
                    if (res_x > 5)
                    {
                        res_x = 0;
                        res_y++;

                    }
                    // Once the scan passes the last cell it rewinds, and load_level rebuilds the
                    // same level, because current_level is unchanged, in mode 3.
                    if (res_y > 5)
                    {
                        res_x = 0;
                        res_y = 0;
                        mode = 0;
                        load_level();
                    }

                    if (sound_el != null) { sound_el.Invoke(); }

                }

            }

            // Mirror both grids onto the markers on every active frame.
            for (int x = 0; x < 6; x++)
            {
                for (int y = 0; y < 6; y++)
                {
                    green_grid[x, y].SetActive(cur_mass[x, y]);
                    red_grid[x, y].SetActive(cur_red_mass[x, y]);
                }
            }

            // The cursor blinks with a 0.4 second half-period in modes 0 and 3, stays solid while
            // sliding and is hidden while erasing.
            if ((mode == 0) || (mode == 3))
                {
                    d_time = d_time + Time.deltaTime;
                    if (d_time > 0.4f)
                    {
                        d_time = 0.0f;
                        if (!cur_state_dot)
                        {
                            cur_state_dot = true;
                        } else
                        {
                            cur_state_dot = false;
                        }
                    }
                } else
                {
                    if (mode == 1)
                    {
							cur_state_dot = true;
                    }
                    if (mode == 2)
                    {
                        cur_state_dot = false;
                    }
                }

                // This overrides the green marker set above, so a blinking cursor hides its cell
                // even when that cell is part of the line.
                green_grid[cur_pos_x, cur_pos_y].SetActive(cur_state_dot);

            // Consume the tick so the next step waits for the timer again.
            refresh = false;
        }
    }


    /// <summary>
    /// In mode 0 this starts a slide toward lower x; in mode 3 it moves the start cursor left,
    /// clamped at 0. Other modes ignore it.
    /// </summary>
    public void turn_left()
    {
        if ((mode == 0) && (active_panel))
        {
            orient = 0;
            mode = 1;
        }

        if ((mode == 3) && (active_panel))
        {
            if (cur_pos_x > 0)
            {
                cur_pos_x--;
            }
        }
    }


    /// <summary>
    /// Same as turn_left, but toward higher x, with the cursor clamped at 5.
    /// </summary>
    public void turn_right()
    {
        if ((mode == 0) && (active_panel))
        {
            orient = 2;
            mode = 1;
        }

        if ((mode == 3) && (active_panel))
        {
            if (cur_pos_x < 5)
            {
                cur_pos_x++;
            }
        }
    }


    /// <summary>
    /// Uses direction 1, increasing y, which is downward on screen; in mode 3 the cursor stops at
    /// row 5.
    /// </summary>
    public void turn_down()
    {
        if ((mode == 0) && (active_panel))
        {
            orient = 1;
            mode = 1;
        }

        if ((mode == 3) && (active_panel))
        {
            if (cur_pos_y < 5)
            {
                cur_pos_y++;
            }
        }

    }

    /// <summary>
    /// Uses direction 3, decreasing y, which is upward on screen; in mode 3 the cursor stops at row
    /// 0.
    /// </summary>
    public void turn_up()
    {
        if ((mode == 0) && (active_panel))
        {
            orient = 3;
            mode = 1;
        }
        if ((mode == 3) && (active_panel))
        {
            if (cur_pos_y > 0)
            {
                cur_pos_y--;
            }
        }
    }

    /// <summary>
    /// Starts the erase only from mode 0, so calls made while choosing, sliding or erasing are
    /// ignored.
    /// </summary>
    public void reset_grid()
    {
        if ((mode == 0) && (active_panel))
        {
            mode = 2;
        }
    }


    /// <summary>
    /// Fixes the start cell: marks it green, enters mode 0 and hides the OK button until load_level
    /// shows it again. Nothing happens on a red cell or while the panel is inactive.
    /// </summary>
    public void btn_ok()
    {
        if (!cur_red_mass[cur_pos_x, cur_pos_y])
        {
            if (active_panel)
            {
                cur_mass[cur_pos_x, cur_pos_y] = true;
                mode = 0;
                btn_ok_obj.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Activates the panel and builds the layout for the current value of current_level.
    /// </summary>
    public void set_active()
    {
        active_panel = true;
        load_level();
    }

    /// <summary>
    /// Rebuilds the board for current_level: clears both grids, reopens start-cell choice, lights
    /// the progress indicators and places the red cells.
    /// </summary>
    void load_level()
    {
        for (int x = 0; x < 6; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                cur_mass[x, y] = false;
                cur_red_mass[x, y] = false;
            }
        }

        if (active_panel)
        {
			btn_ok_obj.SetActive(true);
        }
        if (active_panel)
        {
            grid.SetActive(true);
        }

        
        mode = 3;

        // Indicators are only switched on here; for example, at current_level 3, indicators 0, 1
        // and 2 are lit.
        if (current_level > 0)
        {
            indicators[0].SetActive(true);
        }
        if (current_level > 1)
        {
            indicators[1].SetActive(true);
        }
        if (current_level > 2)
        {
            indicators[2].SetActive(true);
        }
        if (current_level > 3)
        {
            indicators[3].SetActive(true);
        }
        if (current_level > 4)
        {
            indicators[4].SetActive(true);
        }
        if (current_level > 5)
        {
            indicators[5].SetActive(true);
        }


        // Every layout starts the cursor at (0,0); red cells are listed as [x, y].
        if (current_level == 0)
        {
            cur_pos_x = 0;
            cur_pos_y = 0;
            cur_red_mass[2, 3] = true;
            cur_red_mass[0, 2] = true;

        }



        if (current_level == 1)
        {
            cur_pos_x = 0;
            cur_pos_y = 0;
            cur_red_mass[4, 1] = true;
            cur_red_mass[5, 3] = true;
            cur_red_mass[3, 2] = true;
            cur_red_mass[0, 5] = true;
            cur_red_mass[3, 1] = true;

        }

        if (current_level == 2)
        {
            cur_pos_x = 0;
            cur_pos_y = 0;
            cur_red_mass[0, 1] = true;
            cur_red_mass[4, 1] = true;
            cur_red_mass[3, 2] = true;
            cur_red_mass[5, 3] = true;
            cur_red_mass[2, 0] = true;

        }

        if (current_level == 3)
        {
            cur_pos_x = 0;
            cur_pos_y = 0;
            cur_red_mass[4, 1] = true;
            cur_red_mass[2, 0] = true;
            cur_red_mass[3, 2] = true;

        }

        if (current_level == 4)
        {
            cur_pos_x = 0;
            cur_pos_y = 0;
            cur_red_mass[3, 2] = true;
            cur_red_mass[1, 1] = true;
            cur_red_mass[0, 5] = true;
            cur_red_mass[2, 4] = true;

        }

        if (current_level == 5)
        {
            cur_pos_x = 0;
            cur_pos_y = 0;
            cur_red_mass[5, 0] = true;
            cur_red_mass[5, 1] = true;
            cur_red_mass[5, 5] = true;
            cur_red_mass[2, 4] = true;
            cur_red_mass[1, 4] = true;
            cur_red_mass[3, 4] = true;

        }


        // After the sixth win the board is left empty in mode 3, and the main controller is told
        // the game is over.
        if (current_level == 6)
        {
            m_cont.game_over();
        }


    }

    [Serializable]
    public class StringEvent : UnityEvent<string> { }
}
