using UnityEngine;

public class discharge_cont : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject go;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void some_change()
    {
        // An empty socket is left alone. A filled one is set to 100, which displays as "1.00V".
        if (go.GetComponent<set_voltage_hole>().cont_obj != null)
        {
            go.GetComponent<set_voltage_hole>().voltage = 100;
            go.GetComponent<set_voltage_hole>().set_voltage();
        }
            
    }
}
