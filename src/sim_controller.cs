/*
 * Implements a three-wheel symbol lock: each click method advances one wheel through positions 0
 * to 4 and redraws all three sprites. When the wheels read 4, 0, 2 the pad locks, the Animator on
 * start_anim plays its start state and on_open is invoked.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class sim_controller : MonoBehaviour
{
    public GameObject sim_1;

    public GameObject sim_2;

    public GameObject sim_3;

    /// <summary>
    /// Wheel positions run from 0 to 4, so each sprite array needs at least five entries.
    /// </summary>
    private int sim1_pos;
    private int sim2_pos;
    private int sim3_pos;

    private bool disable_pad;

    public GameObject start_anim;

    private Animator anim;

    public Sprite[] sim_1_sprite;

    public Sprite[] sim_2_sprite;

    public Sprite[] sim_3_sprite;

    public UnityEvent on_open;
    // Start is called before the first frame update

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Called only from the click methods, so the sprites stay as set in the scene until the first
    /// click.
    /// </summary>
    void refresh_simbols()
    {
        sim_1.GetComponent<SpriteRenderer>().sprite = sim_1_sprite[sim1_pos];
        sim_2.GetComponent<SpriteRenderer>().sprite = sim_2_sprite[sim2_pos];
        sim_3.GetComponent<SpriteRenderer>().sprite = sim_3_sprite[sim3_pos];

        // Checked after every click; once it matches, disable_pad turns every click method into a
        // no-op.
        if ((sim1_pos == 4)&&(sim2_pos == 0)&&(sim3_pos == 2))
        {
            disable_pad = true;
            anim = start_anim.GetComponent<Animator>();
            anim.Play("start");
            if (on_open!=null)
            {
                on_open.Invoke();
            }
        }

    }


    public void sim_1_click()
    {
        if (!disable_pad)
        {
            sim1_pos++;
            // Wraps from 4 back to 0, so five clicks return a wheel to where it started.
            if (sim1_pos > 4)
            {
                sim1_pos = 0;
            }
            refresh_simbols();
        }

    }

    public void sim_2_click()
    {
        if (!disable_pad)
        {
            sim2_pos++;
            if (sim2_pos > 4)
            {
                sim2_pos = 0;
            }
            refresh_simbols();
        }
    }

    public void sim_3_click()
    {
        if (!disable_pad)
        {
            sim3_pos++;
            if (sim3_pos > 4)
            {
                sim3_pos = 0;
            }
            refresh_simbols();
        }
    }

    [Serializable]
    public class StringEvent : UnityEvent<string> { }
}
