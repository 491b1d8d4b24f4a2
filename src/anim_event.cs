/*
 * Public onevent fires every listener wired to on_event in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class anim_event : MonoBehaviour {

    public UnityEvent on_event;
    
    public void onevent(){
        if (on_event != null)
            on_event.Invoke();
    }

    [System.Serializable]
    public class StringEvent : UnityEvent<string>{}
}
