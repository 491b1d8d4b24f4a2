/*
 * Finds main_controller once in Start and passes hint indexes to its destroy_hint method.
 */
using UnityEngine;

public class hint_sender : MonoBehaviour {

    private m_controller m_cont;

    // Use this for initialization
    void Start () {
        m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
	}
	

    public void delete_hint(int hint){
        m_cont.destroy_hint(hint);
    }

}
