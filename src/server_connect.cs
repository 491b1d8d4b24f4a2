/*
 * Plays a terminal-style bit-entry puzzle on this object's TextMesh. While my_parent sits above y
 * 0.5, Update types the current d_tx message one character per tick. It then shows an eight-bit
 * input line with a blinking block cursor. set_zero and set_one write a bit at the cursor and
 * advance it. When the line matches the target for the current stage (cur_lvl 0 to 4), they fire
 * snd_win, load the next message, restart the typing and fire that stage's hint. Finishing stage 4
 * hides hex_btn, writes a fixed code to error_text and fires on_complette. press_ok then works
 * only at cur_lvl 5.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class server_connect : MonoBehaviour
{
    [System.Serializable] public class StringEvent : UnityEvent <string> { }

    /// <summary>
    /// Taken from this object's own TextMesh in Start. It shows the typed-out message.
    /// </summary>
    TextMesh disp_tx;
    public TextMesh disp_input;
    public TextMesh disp_cursor;
    public Transform my_parent;
    public GameObject hex;
    public GameObject hex_btn;
    public GameObject error_text;

    /// <summary>
    /// clk paces the typing, and clk2 paces the cursor blink.
    /// </summary>
    float clk,clk2;
    /// <summary>
    /// Index 0 to 7 of the next bit to write in the eight-character input line.
    /// </summary>
    int current_bit;
    /// <summary>
    /// Stage 0 to 4 while codes are being entered, and 5 once finished. From then on, bit input is
    /// ignored.
    /// </summary>
    int cur_lvl;
    /// <summary>
    /// The prefix of d_tx typed so far. Typing is complete exactly when the two lengths match, and
    /// that gates the cursor and the bit input.
    /// </summary>
    string ram_txt = string.Empty;
    string d_tx = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        disp_tx = GetComponent<TextMesh>();
        d_tx = "Connecting..."+'\n'+"in:  00110010"+'\n'+"out: 11001101"+'\n'+"-----------------"+'\n'+"in:  11100101"+'\n'+"res:";
        disp_input.text=string.Empty;
        disp_cursor.text=string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

        // Time only counts while the parent is above y 0.5. Lowering it wipes the typed text and
        // the input, so raising it again retypes the message from the start. clk, current_bit and
        // cur_lvl keep their values.
        if(my_parent.position.y > 0.5f)
        {
            clk += Time.deltaTime;
        }
        else
        {
            ram_txt=string.Empty;
            disp_input.text=string.Empty;
            disp_cursor.text=string.Empty;
        }

        // Adds one character per tick however far clk overshot 0.05, so slow frames also slow the
        // typing.
        if(clk > 0.05f)
        {
            clk = 0f;
            if(ram_txt.Length<d_tx.Length)
            {
                if(sound_sym != null) sound_sym.Invoke();
                ram_txt=d_tx.Substring(0,ram_txt.Length+1);

                // The input line resets to eight zeros one character before the message ends, so
                // it is ready as soon as typing completes.
                if(ram_txt.Length==d_tx.Length-1)
                {
                    disp_input.text="00000000";
                    disp_cursor.text="█";
                }
            }
        }

        // Toggles the cursor object every 0.4 s once the message is fully typed.
        if(ram_txt.Length==d_tx.Length)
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
        }

        if(ram_txt.Length==d_tx.Length && cur_lvl < 5)
        {
            disp_cursor.text=string.Empty;
            // Shifts the block right by current_bit spaces so it sits under the next bit. For
            // example, current_bit 3 gives three spaces, then the block.
            for(int i = 0; i < current_bit; i++)
            {
                disp_cursor.text += " ";
            }
            disp_cursor.text += "█";
        }
        

        // At stage 5 the input and cursor are blanked every frame, overriding the eight-zero reset
        // above.
        if(cur_lvl == 5)
        {
            disp_input.text = string.Empty;
            disp_cursor.text = string.Empty;
        }

        disp_tx.text = ram_txt;
    }

    [Space]
    public UnityEvent sound_sym;
    public UnityEvent snd_win;
    public UnityEvent on_complette;
    /// <summary>
    /// hint1 to hint5 fire on clearing stages 0 to 4 respectively.
    /// </summary>
    public UnityEvent hint1, hint2, hint3, hint4, hint5;

    public void press_hex()
    {
        if(hex.gameObject.activeSelf)
        {
            hex.gameObject.SetActive(false);
        }
        else
        {
            hex.gameObject.SetActive(true);
        }
    }

    public void set_zero()
    {
        if(ram_txt.Length==d_tx.Length && cur_lvl < 5)
        {
            // Insert then Remove overwrites the character at current_bit with 0, keeping the
            // length at eight.
            disp_input.text = disp_input.text.Insert(current_bit,"0").Remove(current_bit+1,1);
            current_bit += 1;
            // After the eighth bit the cursor wraps to the left, so later presses overwrite from
            // the start.
            if(current_bit > 7)
            {
                current_bit = 0;
            }    

            // Each match is tied to one cur_lvl value and then empties disp_input. The later
            // checks still run but cannot match, so at most one stage advances per press.
            if(disp_input.text=="00011010" && cur_lvl==0)
            {
                if(snd_win != null) snd_win.Invoke();

                current_bit=0;
                // The eight zeros are blanked straight away. Update refills them when the new
                // message is one character from done.
                disp_input.text="00000000";

                // Emptying ram_txt restarts the typing with the new d_tx and blocks input until it
                // finishes.
                ram_txt = string.Empty;

                d_tx = "Connecting..."+'\n'+"in:  10010110"+'\n'+"out: 01001011"+'\n'+"-----------------"+'\n'+"in:  10110010"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;

                if(hint1 != null) hint1.Invoke();
            }

            if(disp_input.text=="01011001" && cur_lvl==1)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Connecting..."+'\n'+"in:  10010110"+'\n'+"out: 01011010"+'\n'+"-----------------"+'\n'+"in:  11000101"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;
                if(hint2 != null) hint2.Invoke();
            }

            if(disp_input.text=="00010111" && cur_lvl==2)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Connecting..."+'\n'+"in:  01101011"+'\n'+"out: 01000010"+'\n'+"-----------------"+'\n'+"in:  01011011"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;
                if(hint3 != null) hint3.Invoke();
            }

            if(disp_input.text=="00010010" && cur_lvl==3)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Server Connected."+'\n'+string.Empty+'\n'+"enter secret code"+'\n'+"-----------------"+'\n'+"-----------------"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;
                // hex_btn is shown only while cur_lvl is 4.
                hex_btn.SetActive(true);
                if(hint4 != null) hint4.Invoke();
            }

            if(disp_input.text=="01111001" && cur_lvl==4)
            {
                if(snd_win != null) snd_win.Invoke();

                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                // cur_lvl reaches 5 below, so this message is typed out but no further bits are
                // taken.
                d_tx = "Firmware"+'\n'+"downloaded"+'\n'+"flash the BIOS..."+'\n'+"-----------------"+'\n'+"-----------------";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;

                hex_btn.SetActive(false);

                // error_text must carry a TextMesh, which receives a fixed four-character string.
                error_text.GetComponent<TextMesh>().text="B43A";
                if(hint5 != null) hint5.Invoke();

                if(on_complette != null) on_complette.Invoke();               
            }
        }        
    }


    /// <summary>
    /// Same stages as set_zero, each also firing its hint event.
    /// </summary>
    public void set_one()
    {
        if(ram_txt.Length==d_tx.Length && cur_lvl < 5)
        {
            // Same overwrite with 1. At current_bit 2, "00000000" becomes "001000000" after Insert
            // and "00100000" after Remove(3,1).
            disp_input.text = disp_input.text.Insert(current_bit,"1").Remove(current_bit+1,1);
            current_bit += 1;
            if(current_bit > 7)
            {
                current_bit = 0;
            }    


            if(disp_input.text=="00011010" && cur_lvl==0)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Connecting..."+'\n'+"in:  10010110"+'\n'+"out: 01001011"+'\n'+"-----------------"+'\n'+"in:  10110010"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;

                if(hint1 != null) hint1.Invoke();
            }

            if(disp_input.text=="01011001" && cur_lvl==1)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Connecting..."+'\n'+"in:  10010110"+'\n'+"out: 01011010"+'\n'+"-----------------"+'\n'+"in:  11000101"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;
                if(hint2 != null) hint2.Invoke();
            }

            if(disp_input.text=="00010111" && cur_lvl==2)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Connecting..."+'\n'+"in:  01101011"+'\n'+"out: 01000010"+'\n'+"-----------------"+'\n'+"in:  01011011"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;
                if(hint3 != null) hint3.Invoke();
            }

            if(disp_input.text=="00010010" && cur_lvl==3)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Server Connected."+'\n'+string.Empty+'\n'+"enter secret code"+'\n'+"-----------------"+'\n'+"-----------------"+'\n'+"res:";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;
                hex_btn.SetActive(true);
                if(hint4 != null) hint4.Invoke();
            }

            if(disp_input.text=="01111001" && cur_lvl==4)
            {
                if(snd_win != null) snd_win.Invoke();


                current_bit=0;
                disp_input.text="00000000";

                ram_txt = string.Empty;

                d_tx = "Firmware"+'\n'+"downloaded"+'\n'+"flash the BIOS..."+'\n'+"-----------------"+'\n'+"-----------------";
                disp_input.text=string.Empty;
                disp_cursor.text=string.Empty;
                cur_lvl++;

                hex_btn.SetActive(false);

                error_text.GetComponent<TextMesh>().text="B43A";
                if(hint5 != null) hint5.Invoke();

                if(on_complette != null) on_complette.Invoke(); 
            }
        }        
    }

    public void press_ok()
    {
        // Acts only after the last stage. The 0.5 is CrossFade's normalized transition duration.
        if(cur_lvl == 5)
        {
            my_parent.GetComponent<Animator>().CrossFade("stop",0.5f);
        }
    }

}
