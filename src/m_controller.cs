using UnityEngine;

/// <summary>
/// The level's main controller. Every level part finds it by the name "main_controller": it ends
/// the level, removes hints and skips level 3's puzzle.
/// </summary>
public class m_controller : MonoBehaviour {

    public GameObject game_over_panel;

    public GameObject[] hints;

    public minigame minigame_lvl3;

    // Use this for initialization
    void Start () {
        // Asks the GDPR consent plugin on Android and does nothing elsewhere.
        gdpr.init();
    }

    /// <summary>
    /// Called when a level's puzzle is solved. A second call changes nothing.
    /// </summary>
    public void game_over(){
        game_over_panel.SetActive(true);
    }

    /// <summary>
    /// A hint that is already gone is left alone.
    /// </summary>
    public void destroy_hint(int hint){
        Destroy(hints[hint]);
    }

    public void skip_minigame_lvl3(){
        minigame_lvl3.skip_minigame();
    }

}
