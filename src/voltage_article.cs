/*
 * Makes an article that the player drags with the mouse and drops onto a set_voltage_hole slot.
 * Pressing enlarges it and may swap in a second-state object, and dragging moves it inside fixed
 * bounds. Releasing restores its look and box-casts at its position to find a slot. If the slot's
 * receive_hit accepts it, article_use fires and the article may destroy or disable itself;
 * otherwise article_drop fires. The voltage label animates the same way as the slot's label, and
 * set_voltage lets a slot overwrite the value.
 */
using UnityEngine;
using UnityEngine.Events;

public class voltage_article : MonoBehaviour
{
    // Start is called before the first frame update
    float x_start, y_start;
    float x_self, y_self, z_self;

    public string compare;
    public bool disable_self;
    public bool destroy_self;

    public GameObject article_state_two;
    bool article_state_two_bool;

    Vector3 start_scale;

    public int voltage;
    public TextMesh voltage_tx;
    private int txt_voltage;

    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }

    public UnityEvent article_pick;
    public UnityEvent article_use;
    public UnityEvent article_drop;

    void Start()
    {
        // This is cached so the press and release handlers touch article_state_two only when it
        // was assigned.
        if (article_state_two != null)
        {
            article_state_two_bool = true;
        }
        else
        {
            article_state_two_bool = false;
        }

        start_scale = transform.localScale;

        string s = (voltage % 100).ToString("00");

        if (voltage_tx != null)
        {
            voltage_tx.text = (voltage / 100) + "."+s+"V";
        }
    }

    // Update is called once per frame
    void Update()
    {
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

            if (txt_voltage < voltage + 10 && txt_voltage > voltage - 10)
            {
                txt_voltage = voltage;
            }

            string s = (txt_voltage % 100).ToString("00");

            if (voltage_tx != null)
            {
                voltage_tx.text = (txt_voltage / 100) + "." + s + "V";
            }
        }
    }

    /// <summary>
    /// Shows the value at once, with txt_voltage kept in step so Update does not animate it.
    /// </summary>
    public void set_voltage (int voltage)
    {
        this.voltage = voltage;
        txt_voltage = voltage;

        string s = (voltage % 100).ToString("00");

        if (voltage_tx != null)
        {
            voltage_tx.text = (voltage / 100) + "." + s + "V";
        }
    }

    private void OnMouseDown()
    {
        if (article_state_two_bool)
        {
            GetComponent<SpriteRenderer>().enabled = false;
            article_state_two.SetActive(true);
        }

        // The pointer and object positions at press time are the reference for every later drag
        // offset.
        x_start = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        y_start = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        x_self = transform.position.x;
        y_self = transform.position.y;
        z_self = -9f;
        transform.localScale = start_scale * 1.3f;

        if (article_pick != null)
        {
            article_pick.Invoke();
        }

        if (gameObject.GetComponent<Animator>() != null)
        {
            // This class does not turn the Animator back on.
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    private void OnMouseDrag()
    {
        // The article is lifted to z -9.5 while dragging and set back to -9 on release.
        z_self = -9.5f;

        float new_x, new_y;
        // The article moves by the pointer's shift since the press, clamped to x in ±2.4 and y in
        // ±4.7. For example, an object at x 1 pressed at pointer x 0 with the pointer now at 2
        // gives 1 - (0 - 2) = 3, which is clamped to 2.4.
        new_x = x_self - (x_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
        new_y = y_self - (y_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

        if (new_x < -2.4f)
        {
            new_x = -2.4f;
        }

        if (new_x > 2.4f)
        {
            new_x = 2.4f;
        }

        if (new_y  > 4.7f)
        {
            new_y = 4.7f;
        }
        if (new_y < -4.7f)
        {
            new_y = -4.7f;
        }

        transform.position = new Vector3(new_x, new_y, z_self);
    }

    private void OnMouseUp()
    {
        if (article_state_two_bool)
        {
            GetComponent<SpriteRenderer>().enabled = true;
            article_state_two.SetActive(false);
        }

        transform.localScale = start_scale;
        // The cast hits every layer except layer 8.
        int mask = 1 << 8;
        mask = ~mask;

        // A zero direction makes the cast an overlap test of a 0.5 by 0.5 box at the article's
        // position.
        RaycastHit2D hit = Physics2D.BoxCast(transform.position, Vector2.one * 0.5f, 0, Vector2.zero, Mathf.Infinity, mask);
        bool not_used = true;

        // receive_hit runs only if the hit object has a slot component, and it receives this
        // article's compare key and voltage.
        if (hit && hit.collider.gameObject.GetComponent<set_voltage_hole>() &&
            hit.collider.gameObject.GetComponent<set_voltage_hole>().receive_hit(compare, gameObject, voltage))
        {
            not_used = false;
            if (article_use != null)
            {
                article_use.Invoke();
            }

            if (destroy_self)
            {
                Destroy(gameObject);
            }

            if (disable_self)
            {
                gameObject.SetActive(false);
            }

            // This keeps the label from animating if the article is later reactivated.
            txt_voltage = voltage;
        }
        
        if (article_drop != null && not_used)
        {
            article_drop.Invoke();
        }

        // The article is placed at the release point even after being taken, and it keeps that
        // position if the slot reactivates it.
        z_self = -9;
        float new_x, new_y;
        new_x = x_self - (x_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
        new_y = y_self - (y_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

        if (new_x < -2.4f)
        {
            new_x = -2.4f;
        }

        if (new_x > 2.4f)
        {
            new_x = 2.4f;
        }

        if (new_y > 4.7f)
        {
            new_y = 4.7f;
        }
        if (new_y < -4.7f)
        {
            new_y = -4.7f;
        }

        transform.position = new Vector3(new_x, new_y, z_self);
    }
}
