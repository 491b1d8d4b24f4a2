/*
 * Runs a 24-light toggle puzzle whose only state is the enabled flag of each light's
 * SpriteRenderer. push_light treats the lights as four rows of six (indices 0–5, 6–11, 12–17,
 * 18–23). It flips the pressed light, its left and right neighbours in the same row, and a fixed
 * set of lights in the rows above and below. After every press it checks whether all 24 lights are
 * on and, if so, raises on_win. skip_minigame switches every light on directly and raises on_win
 * without that check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class minigame : MonoBehaviour
{
    /// <summary>
    /// Must hold at least 24 entries, each carrying a SpriteRenderer; both methods index 0 to 23
    /// and read or write that component with no null check.
    /// </summary>
    public GameObject[] lights;
    /// <summary>
    /// Raised from push_light each time a press leaves all 24 lights on, and unconditionally from
    /// skip_minigame.
    /// </summary>
    public UnityEvent on_win;

    /// <summary>
    /// A concrete non-generic subclass of UnityEvent&lt;string&gt;, which Unity needs in order to
    /// serialize a string-argument event in the inspector.
    /// </summary>
    [System.Serializable]
    public class StringEvent : UnityEvent<string>

    {
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The four range checks below are disjoint, so at most one block runs per call. Values outside
    /// 0–23 flip nothing but still reach the win check. Each flip is written as an if/else that
    /// inverts SpriteRenderer.enabled, so pressing the same light twice restores the board.
    /// </summary>
    public void push_light(int num_light)
    {
       

        // Top row. For example, pushing 0 flips 0, 1, 6 and 7, and pushing 5 flips 5, 4 and 11.
        if(num_light>=0 && num_light<=5)
        {
            if (lights[num_light].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = true;
            }

            // Column 0 has no left neighbour; the guard keeps the index from leaving the row or
            // dropping below 0.
            if (num_light > 0)
            {
                if (lights[num_light - 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            // Column 5 has no right neighbour; without this guard 5+1 would wrap into the next
            // row.
            if (num_light < 5)
            {

                if (lights[num_light + 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // The light directly below, always present for the top row.
            if (lights[num_light + 6].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light + 6].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light + 6].GetComponent<SpriteRenderer>().enabled = true;
            }
            // Below-right (+7) is skipped for the last column, since 5+7 = 12 is the first light
            // of the third row.
            if (num_light < 5)
            {
                if (lights[num_light + 7].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 7].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 7].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }


        // Second row. The row below uses below and below-left, and the row above uses above and
        // above-left. Pushing 8 flips 8, 7, 9, 14, 13, 2 and 1, and pushing 6 flips 6, 7, 12 and
        // 0.
        if (num_light >= 6 && num_light <= 11)
        {
            if (lights[num_light].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = true;
            }

            if (num_light > 6)
            {
                if (lights[num_light - 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            if (num_light < 11)
            {

                if (lights[num_light + 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            if (lights[num_light + 6].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light + 6].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light + 6].GetComponent<SpriteRenderer>().enabled = true;
            }

            // Below-left (+5) exists only past column 0; for 6 it would give 11, the end of the
            // same row.
            if (num_light > 6)
            {

                if (lights[num_light + 5].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 5].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 5].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // The light directly above (-6), always present because this row starts at 6.
            if (lights[num_light - 6].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light - 6].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light - 6].GetComponent<SpriteRenderer>().enabled = true;
            }
            // Above-left (-7) is skipped for column 0, where 6-7 would be -1.
            if (num_light > 6)
            {
                if (lights[num_light - 7].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 7].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 7].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

        }

        // Third row. Its diagonal goes right in both directions, using below-right (+7) and
        // above-right (-5). Pushing 14 flips 14, 13, 15, 20, 21, 8 and 9.
        if (num_light >= 12 && num_light <= 17)
        {
            if (lights[num_light].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = true;
            }

            if (num_light > 12)
            {
                if (lights[num_light - 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            if (num_light < 17)
            {

                if (lights[num_light + 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            if (lights[num_light + 6].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light + 6].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light + 6].GetComponent<SpriteRenderer>().enabled = true;
            }
            // Below-right is skipped for the last column; 17+7 = 24 would be past the 24 lights.
            if (num_light < 17)
            {
                if (lights[num_light + 7].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 7].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 7].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // The light directly above, always present because this row starts at 12.
            if (lights[num_light - 6].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light - 6].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light - 6].GetComponent<SpriteRenderer>().enabled = true;
            }
            // Above-right (-5) is skipped for the last column, where 17-5 = 12 would land at the
            // start of this same row.
            if (num_light < 17)
            {
                if (lights[num_light - 5].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 5].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 5].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }

        // Bottom row, which has no row below, so only the lights above (-6) and above-left (-7)
        // join the row neighbours. Pushing 18 flips 18, 19 and 12.
        if(num_light >= 18 && num_light <= 23)
        {
            if (lights[num_light].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light].GetComponent<SpriteRenderer>().enabled = true;
            }

            if (num_light > 18)
            {
                if (lights[num_light - 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            if (num_light < 23)
            {
                if (lights[num_light + 1].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light + 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // Directly above, always present since 18-6 = 12.
            if (lights[num_light - 6].GetComponent<SpriteRenderer>().enabled == true)
            {
                lights[num_light - 6].GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                lights[num_light - 6].GetComponent<SpriteRenderer>().enabled = true;
            }
            // Above-left is skipped for column 0, where 18-7 = 11 would be the end of the row two
            // above.
            if (num_light > 18)
            {
                if (lights[num_light - 7].GetComponent<SpriteRenderer>().enabled == true)
                {
                    lights[num_light - 7].GetComponent<SpriteRenderer>().enabled = false;
                }
                else
                {
                    lights[num_light - 7].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }

        // The win flag starts true and is cleared by any light found off. The loop does not stop
        // early, so all 24 renderers are read on every press.
        bool win = true;

        for(int i = 0; i < 24; i++)
        {
            if (lights[i].GetComponent<SpriteRenderer>().enabled == false) win = false;
        }



        // Fires on every call that ends with all lights on, not only on the press that completed
        // the board.
        if(win )
        {
            if (on_win != null)
                on_win.Invoke();
        }



    }

    /// <summary>
    /// Forces the solved state by switching every light on, rather than replaying presses, then
    /// raises on_win exactly as a winning press would.
    /// </summary>
    public void skip_minigame()
    {
        for (int i = 0; i < 24; i++)
        {
            lights[i].GetComponent<SpriteRenderer>().enabled = true;
        }

        // The event is raised here without the scan push_light uses, since the loop above has just
        // switched every light on.
        if (on_win != null)
            on_win.Invoke();
    }
}
