/*
 * Ends the game by calling game_over on the object named main_controller.
 */
using UnityEngine;

public class finish : MonoBehaviour {

    private m_controller m_cont;

    public void onevent(){

        m_cont = GameObject.Find("main_controller").GetComponent<m_controller>();
        m_cont.game_over();

    }

}
