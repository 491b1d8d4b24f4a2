/*
 * Replaces this object's TextMeshPro text with loc_text once at startup when the system language
 * is Russian, Ukrainian or Belarusian; otherwise the authored text stays.
 */
using UnityEngine;
using TMPro;

public class text_pro_localizations : MonoBehaviour
{
    
    TextMeshPro txt;

    [TextArea]
    public string loc_text;
    // Start is called before the first frame update
    void Start()
    {
        if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
        {
            txt = GetComponent<TextMeshPro>();
            txt.text = loc_text;
        }
    }

}
