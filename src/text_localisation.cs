using UnityEngine;

public class text_localisation : MonoBehaviour
{
    
    TextMesh txt;

    [TextArea]
    public string loc_text;
    // Start is called before the first frame update
    void Start()             //if system is russian, ukrainian or belarusian change text
    {
        // Other languages keep the authored text; these need a TextMesh on this object.
        if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            txt = GetComponent<TextMesh>();
            txt.text = loc_text;
        }
    }

}
