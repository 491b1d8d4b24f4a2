/*
 * Works as a press-and-release button. A press while the button is not disabled activates and
 * deactivates the listed objects, cross-fades their animators to anim_tag and fires on_down_once.
 * That same press may also hide the button, latch off later one-time effects or enlarge it. Every
 * press then fires on_down and shows clicked_cap, and a release hides the cap, fires on_up and
 * restores the scale.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class button_enabler : MonoBehaviour {

    public bool disable_self;

    public bool disable_repeat;

    public GameObject clicked_cap;

    public GameObject[] enabling_objects;
    public GameObject[] disabling_objects;
    public GameObject[] start_anims_tag_start;

    private Animator anim;

    private bool disabled;

    public bool scaling_on_press;

    private Vector3 start_scale;

    public string anim_tag = "start";

    public UnityEvent on_down;
    public UnityEvent on_down_once;
    public UnityEvent on_up;

    void Start () {
		if (clicked_cap != null)
            clicked_cap.SetActive(false);

        start_scale = this.transform.localScale;
	}
	
	void OnMouseDown () {

        if (!disabled){
            if (enabling_objects.Length > 0){
                for (int i=0; i < enabling_objects.Length; i++){
                    if (enabling_objects[i] != null)
                        enabling_objects[i].gameObject.SetActive(true);
                }
            }

            if (disabling_objects.Length > 0){
                for (int i=0; i < disabling_objects.Length; i++){
                    if (disabling_objects[i] != null)
                        disabling_objects[i].gameObject.SetActive(false);
                }
            }

            if (start_anims_tag_start.Length > 0){
                for (int i=0; i < start_anims_tag_start.Length; i++){
                    if (start_anims_tag_start[i] != null){
                        
                        // Each listed object must carry an Animator; the fade to the anim_tag
                        // state lasts 0.5 seconds.
                        anim = start_anims_tag_start[i].GetComponent<Animator>();
                        anim.CrossFade(anim_tag, 0.5f);

                    }
                }
            }

            
            if (on_down_once != null)
                on_down_once.Invoke();

            

            // Hiding the object does not stop this method, so on_down and clicked_cap still run
            // after it.
            if (disable_self)
                this.gameObject.SetActive(false);

            // With disable_repeat set, later presses skip this block and only fire on_down and
            // show the cap.
            if (disable_repeat)
                disabled = true;

            if (scaling_on_press){
                this.transform.localScale = start_scale * 1.2f;
            }

        }

        if (on_down != null)
            on_down.Invoke();

        if (clicked_cap != null)
            clicked_cap.SetActive(true);

	}

    void OnMouseUp(){
        if (clicked_cap != null)
            clicked_cap.SetActive(false);

        if (on_up != null)
            on_up.Invoke();

        // Scale is restored on every release, even after presses that did not enlarge it.
        if (scaling_on_press){
        this.transform.localScale = start_scale;
    }
    }

    void Update () {
		
	}

    [System.Serializable]
    public class StringEvent : UnityEvent<string>{}
}
