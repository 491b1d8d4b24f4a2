/*
 * Reacts to string-tagged hits and to mouse clicks on this object. Another script calls
 * receive_hit with a string and the object that delivered it, and a match against compare spawns a
 * clone, toggles objects, fires an event and may remove objects. When clickable, pressing the
 * mouse on the object's collider shows clicked_cap and fires on_press, and releasing hides it and
 * fires on_up.
 */
using UnityEngine;
using UnityEngine.Events;

public class receiver : MonoBehaviour
{

    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }

    public string compare;

    public bool delete_arcticle;
    public bool disable_self;
    public bool destroy_self;

    public GameObject create_obj;

    private GameObject obj_clone;

    public GameObject[] enable_objects;
    public GameObject[] disable_objects;

    public bool clickable;
    public GameObject clicked_cap;

    public UnityEvent on_press;
    public UnityEvent on_up;

    public UnityEvent on_article;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // Clicks do nothing unless clickable is set, and the cap stays visible only between press
        // and release.
        if (clickable)
        {
            if (clicked_cap != null)
            {
                clicked_cap.SetActive(true);
            }
            if (on_press != null)
            {
                on_press.Invoke();
            }
        }
    }
    void OnMouseUp()
    {
        if (clickable)
        {
            if (clicked_cap != null)
            {
                clicked_cap.SetActive(false);
            }
            if (on_up != null)
            {
                on_up.Invoke();
            }
        }
    }

    public bool receive_hit(string str, GameObject context)
    {
        if (str == compare)
        {
            if (create_obj != null)
            {
                // The clone keeps the prefab's rotation but is moved to this object's position,
                // and obj_clone holds only the latest clone.
                obj_clone = Instantiate(create_obj);
                obj_clone.transform.position = transform.position;
            }
            if (enable_objects.Length > 0)
            {
                for (int ix = 0; ix < enable_objects.Length; ix++)
                {
                    if (enable_objects[ix] != null)
                    {
                        enable_objects[ix].gameObject.SetActive(true);
                    }
                }
            }
            // Enabling runs first, so an object listed in both arrays ends up inactive.
            if (disable_objects.Length > 0)
            {
                for (int ix = 0; ix < disable_objects.Length; ix++)
                {
                    if (disable_objects[ix] != null)
                    {
                        disable_objects[ix].gameObject.SetActive(false);
                    }
                }
            }
            if (on_article != null)
            {
                on_article.Invoke();
            }
            // Destroy is deferred until the end of the frame, so the later steps can still use
            // context and this object.
            if (delete_arcticle)
            {
                Destroy(context);
            }
            if (destroy_self)
            {
                Destroy(this.gameObject);
            }
            if (disable_self)
            {
                this.gameObject.SetActive(false);
            }
            return true;
        }
        return false;
    }
}
