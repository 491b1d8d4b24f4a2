/*
 * Flips switch_satus on each click and shows switch_cap only while it is true.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class btn_switch : MonoBehaviour {

    public GameObject switch_cap;

    public bool switch_satus;

    public UnityEvent on_click;
    
	void Start () {
            
        if (switch_cap != null)
            switch_cap.SetActive(switch_satus);
	}
	
	void Update () {
		
	}

    public void OnMouseDown(){

        // on_click fires before the flip, so its listeners read the previous state.
        if (on_click != null)
            on_click.Invoke();

        if (switch_satus){
            switch_satus = false;
        }else{
            switch_satus = true;
        }

        switch_cap.SetActive(switch_satus);
    }

    /// <summary>
    /// Re-syncs switch_cap after switch_satus is changed from outside this class.
    /// </summary>
    public void refresh(){

        switch_cap.SetActive(switch_satus);
    }

    [System.Serializable]
    public class StringEvent : UnityEvent<string>{}

}
