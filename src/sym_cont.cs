/*
 * Runs a symbol-pairing puzzle over ten sprite slots. press_but cycles one slot's symbol index
 * through 0 to 9, then refresh redraws every slot and checks for a win. It fires on_win when each
 * of the five adjacent slot pairs holds partner symbols and no symbol repeats across pairs.
 */
using UnityEngine;
using UnityEngine.Events;

public class sym_cont : MonoBehaviour
{
    [System.Serializable] public class StringEvent : UnityEvent <string> { }

    public Sprite[] symbols_sources;
    public SpriteRenderer[] symbols_objs;

    public AudioSource win_snd;

    /// <summary>
    /// Sprite index shown in each slot. Slot i starts with symbol i.
    /// </summary>
    int[] sym_pos = new int[10]{0,1,2,3,4,5,6,7,8,9};
    /// <summary>
    /// pairs[a] == b means a and b are partners. The table is symmetric, e.g. 0 with 5 and 1 with
    /// 7.
    /// </summary>
    int[] pairs = new int[10]{5,7,9,4,3,0,8,1,6,2};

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

    void refresh()
    {
        for(int i = 0; i < 10; i++)
        {
            symbols_objs[i].sprite = symbols_sources[sym_pos[i]];
        }

        //проверка на победу|start

        bool iswin = true;

        // Slots are paired as 0-1, 2-3, 4-5, 6-7 and 8-9.
        if(pairs[sym_pos[0]] != sym_pos[1]) iswin = false;
        if(pairs[sym_pos[2]] != sym_pos[3]) iswin = false;
        if(pairs[sym_pos[4]] != sym_pos[5]) iswin = false;
        if(pairs[sym_pos[6]] != sym_pos[7]) iswin = false;
        if(pairs[sym_pos[8]] != sym_pos[9]) iswin = false;

        for(int i = 0; i < 5; i++)
        {
            // Only earlier pairs are compared, because the loop breaks at i == o. For example,
            // slots 0,1 holding 0,5 and slots 2,3 holding 5,0 fail, since slot 2 repeats slot 1.
            for(int o = 0; o < 5; o++)
            {
                if(i==o)break;
                if(sym_pos[i*2]==sym_pos[o*2]) iswin=false;
                if(sym_pos[i*2]==sym_pos[o*2+1]) iswin=false;
            }
        }      

        if(iswin && on_win != null) on_win.Invoke();
        //win|end
    }

    public void press_but(int but_num)
    {
        sym_pos[but_num] += 1;
        if(sym_pos[but_num] > 9) sym_pos[but_num] = 0;

        refresh();
    }
}
