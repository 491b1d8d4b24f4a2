/*
 * Lets the player drag a sprite inside fixed bounds and drop it on a receiver. OnMouseDown records
 * where the pointer and the object started, and OnMouseDrag moves the object by the pointer's
 * offset from that start. OnMouseUp box-casts at the drop spot and offers the object, with its
 * compare string, to any receiver found there. If the receiver accepts, article_use fires;
 * otherwise article_drop fires.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class article : MonoBehaviour {

    private float x_start, y_start;

    private float x_self;
    private float y_self;
    private float z_self;

    public string compare;

    public int use_count;
    /// <summary>
    /// Counts accepted drops so far; reaching use_count hides the object, and a use_count of 0 or
    /// less never does.
    /// </summary>
    private int cur_use_count;

    public bool disable_self, destroy_self;

    public GameObject article_state_two;

    private bool article_state_two_bool;

    private Vector3 start_scale;

    public UnityEvent article_pick;
    public UnityEvent article_use;
    public UnityEvent article_drop;

    void Start () {
        if (article_state_two != null){
            article_state_two_bool = true;
        }else{
            article_state_two_bool = false;
        }

        start_scale = this.transform.localScale;
    }
	
	void Update () {
		
	}

    void OnMouseDown(){
        if (article_state_two_bool){
            this.GetComponent<SpriteRenderer>().enabled = false;
            article_state_two.SetActive(true);
        }

        x_start = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        y_start = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        x_self = transform.position.x;
        y_self = transform.position.y;

        z_self = -9;

        transform.localScale = start_scale * 1.3f;

        if (article_pick != null)
            article_pick.Invoke();

        // The Animator is switched off on pick-up and is not switched back on anywhere in this
        // class.
        if (this.gameObject.GetComponent<Animator>() != null){
            this.gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    void OnMouseDrag(){
        z_self = -9.5f;

        // The new position is the start position plus the pointer's movement, clamped to x
        // -2.4..2.4 and y -4.7..4.7; for example, x_self 1 with the pointer moved 2 units right
        // gives 3, which is clamped to 2.4.
        float x = (x_self - (x_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).x));
        float y = (y_self - (y_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).y));

        if (x < -2.4f){
            x = -2.4f;
        }

        if (x > 2.4f){
            x = 2.4f;
        }

        if (y > 4.7f){
            y = 4.7f;
        }

        if (y < -4.7f){
            y = -4.7f;
        }


        transform.position = new Vector3(x, y, z_self);
    }

    void OnMouseUp(){

        if (article_state_two_bool){
            this.GetComponent<SpriteRenderer>().enabled = true;
            article_state_two.SetActive(false);
        }
        
        transform.localScale = start_scale;
        


        // Inverting bit 8 lets the cast hit every layer except layer 8.
        int layerMask = 1 << 8;
        layerMask = ~layerMask;

        // With a zero direction the cast acts as a 0.5 by 0.5 overlap test at the drop position.
        RaycastHit2D hit = Physics2D.BoxCast(transform.position, Vector2.one * .5f, 0f, Vector2.zero, Mathf.Infinity, layerMask);

        bool not_used = true;

        if (hit){
            if (hit.collider.gameObject.GetComponent<receiver>() && hit.collider.gameObject.GetComponent<receiver>().receive_hit(compare, this.gameObject)){

                not_used = false;

                if (article_use != null){
                    article_use.Invoke();
                }

                // Destroy is deferred to the end of the frame, so the rest of this method still
                // runs.
                if (destroy_self){
                    Destroy(this.gameObject);
                }

                if (disable_self){
                    this.gameObject.SetActive(false);
                }

                cur_use_count++;
                if ((use_count > 0) && (cur_use_count >= use_count)){
                    this.gameObject.SetActive(false);
                }
            }

        }


        if (article_drop != null && not_used ){
            article_drop.Invoke();
        }


        // The final position is recomputed from the last pointer position with the same clamps,
        // back at z -9.
        z_self = -9;

        float x = (x_self - (x_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).x));
        float y = (y_self - (y_start - Camera.main.ScreenToWorldPoint(Input.mousePosition).y));

        if (x < -2.4f){
            x = -2.4f;
        }

        if (x > 2.4f){
            x = 2.4f;
        }

        if (y > 4.7f){
            y = 4.7f;
        }

        if (y < -4.7f){
            y = -4.7f;
        }


        transform.position = new Vector3(x, y, z_self);

    }

    [System.Serializable]
    public class StringEvent : UnityEvent<string>{}
}
