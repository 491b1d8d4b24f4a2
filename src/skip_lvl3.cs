using UnityEngine;

public class skip_lvl3 : MonoBehaviour
{
    GameObject m_contr;

    // Start is called before the first frame update
    void Start()
    {
        m_contr = GameObject.Find("main_controller");
    }
    /// <summary>
    /// Needs an object named "main_controller" with m_controller present at Start.
    /// </summary>
    public void skip_lvl()
    {
        m_contr.GetComponent<m_controller>().skip_minigame_lvl3();
    }
}
