using UnityEngine;

public class cam_script : MonoBehaviour {

    private Camera m_cam;

    // Use this for initialization
    void Start () {

        m_cam = GetComponent<Camera>();


        // Enlarges the view only on screens narrower than 0.57. Example: aspect 0.5 gives |0.5 -
        // 0.6| * 10 + 5 = 6.
        if (m_cam.aspect < 0.57f){
            m_cam.orthographicSize = (Mathf.Abs(m_cam.aspect - 0.60f) * 10) + 5f;
        }

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
