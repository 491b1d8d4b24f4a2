/*
 * Reacts to device tilt. On platforms other than Android and iPhone, on_turn fires once in Start.
 * On those devices, it fires whenever acceleration y exceeds 0.8. Sideways tilt past 0.3 on x
 * moves the fuse 0.15 units right or left of its start position and plays colis_snd.
 */
using UnityEngine;
using UnityEngine.Events;

public class turn_scr : MonoBehaviour
{
    [System.Serializable] public class StringEvent : UnityEvent <string> { }

    public Transform fuse;
    Vector3 fuse_strat_pos;

    /// <summary>
    /// Last side the fuse moved to: 1 for right, 2 for left. Each side triggers the move and sound
    /// only once until the other side is reached.
    /// </summary>
    int colis;

    public AudioSource colis_snd;

    [Space]
    public UnityEvent on_turn;

    // Start is called before the first frame update
    void Start()
    {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            if(on_turn != null) on_turn.Invoke();
        }
        

        fuse_strat_pos = fuse.position;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.acceleration.y > 0.8f)
        {
            // Fires every frame while the device stays past the threshold.
            if(on_turn != null) on_turn.Invoke();
        }
    
        if(colis != 1)
        {
            if(Input.acceleration.x > 0.3f)
            {              
                colis = 1;
                fuse.position = fuse_strat_pos+new Vector3(0.15f,0,0);

                colis_snd.Play();
            }
        }
        if(colis != 2)
        {
            if(Input.acceleration.x < -0.3f)
            {
                colis = 2;
                fuse.position = fuse_strat_pos-new Vector3(0.15f,0,0);
                colis_snd.Play();
            }
        }
    }
}
