/*
 * Acts as a slot that accepts a dragged article whose compare string matches one of two keys. It
 * takes over the article's voltage, hides the article and shows a battery or bolt indicator.
 * Clicking the filled slot gives the article back and empties the slot. While the slot is filled,
 * cont_obj points at the held article, and set_voltage writes the slot's voltage into that
 * article. on_changes fires after every fill and every removal, so outside controllers can
 * re-check the slots.
 */
using UnityEngine;
using UnityEngine.Events;

public class set_voltage_hole : MonoBehaviour
{
    // Start is called before the first frame update
    public string compare;
    public string compare_two;
    public bool delete_arcticle;
    public bool disable_article;
    public bool disable_self;
    public bool destroy_self;
    public GameObject create_obj;
    GameObject obj_clone;
    public GameObject[] enable_objects;
    public GameObject[] disable_objects;

    public GameObject battery_hole;
    public GameObject bolt_hole;
    public TextMesh battery_txt;

    public GameObject cont_obj;
    public int voltage;
    private bool isBattery;
    private int txt_voltage;

    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }

    public UnityEvent on_press;
    public UnityEvent on_up;
    public UnityEvent on_article;
    public UnityEvent on_changes;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the label toward voltage by 5 per frame and snaps once it is within 10. For
        // example, going from 100 to 137 it shows 105 through 125 and then 137.
        if (txt_voltage != voltage)
        {
            if (txt_voltage < voltage)
            {
                txt_voltage += 5;
            }
            if (txt_voltage > voltage)
            {
                txt_voltage -= 5;
            }

            if (txt_voltage < voltage + 10 && txt_voltage > voltage - 10 )
            {
                txt_voltage = voltage;
            }

                // Hundredths of a volt, shown as volts: 147 becomes "1.47V", and 5 becomes
                // "0.05V".
                string s = (txt_voltage % 100).ToString("00");

            if (battery_txt != null)
            {
                battery_txt.text = (txt_voltage / 100) + "." + s + "V";
            }
        }
    }

    public void set_voltage()
    {
        // Keeping txt_voltage equal to voltage stops Update from animating the new value.
        txt_voltage = voltage;
        string s = (voltage % 100).ToString("00");

        if (battery_txt != null)
        {
            battery_txt.text = (voltage / 100) + "." + s + "V";
        }

        if (cont_obj != null)
        {
            // Pushes the value into the held article, which keeps it after being taken out.
            cont_obj.GetComponent<voltage_article>().set_voltage(voltage);
        }
    }

    private void OnMouseDown()
    {
        if (cont_obj != null)
        {
            if (on_press != null)
            {
                on_press.Invoke();
            }

            if (cont_obj != null)
            {
                cont_obj.SetActive(true);
            }

            // isBattery records which indicator receive_hit turned on.
            if (isBattery)
            {
                battery_hole.SetActive(false);
            } 
            else
            {
                bolt_hole.SetActive(false);
            }

            // The slot is cleared before on_changes fires, so listeners see it as empty.
            cont_obj = null;

            if (on_changes != null)
            {
                on_changes.Invoke();
            }
        }
    }

    private void OnMouseUp()
    {
        if (on_up != null)
        {
            on_up.Invoke();
        }
    }

    public bool receive_hit(string str, GameObject context, int voltage)
    {
        if (cont_obj == null)
        {
            // If both keys equal str, the bolt branch runs last and wins.
            if (str == compare || str == compare_two)
            {
                if (str == compare)
                {
                    battery_hole.SetActive(true);
                    isBattery = true;
                }

                if (str == compare_two)
                {
                    bolt_hole.SetActive(true);
                    isBattery = false;
                }

                // set_voltage runs before cont_obj is assigned, so this first call does not write
                // back into the incoming article.
                this.voltage = voltage;
                set_voltage();

                cont_obj = context;

                //статья 1
                if (create_obj != null)
                {
                    obj_clone = Instantiate(create_obj);
                    obj_clone.transform.position = transform.position;
                }

                //Статья 2
                if (enable_objects.Length > 0)
                {
                    for (int i = 0; i < enable_objects.Length; i++)
                    {
                        if (enable_objects[i] != null)
                        {
                            enable_objects[i].gameObject.SetActive(true);
                        }
                    }
                }

                //Статья 3
                if (disable_objects.Length > 0)
                {
                    for (int i = 0; i < disable_objects.Length; i++)
                    {
                        if (disable_objects[i] != null)
                        {
                            disable_objects[i].gameObject.SetActive(false);
                        }
                    }
                }

                if (on_article != null)
                {
                    on_article.Invoke();
                }

                if (delete_arcticle)
                {
                    Destroy(context);
                }

                // Destroy is deferred to the end of the frame, so context can still be used here.
                context.SetActive(false);

                if (destroy_self)
                {
                    Destroy(gameObject);
                }

                if (disable_self)
                {
                    gameObject.SetActive(false);
                }

                if (on_changes != null)
                {
                    on_changes.Invoke();
                }

                // Returning true tells the caller the article was taken, so the caller skips its
                // drop handling.
                return true;
            }
        }

        // This is returned when the slot is already filled or when str matches neither key.
        return false;
    }
}
