/*
 * Shows a random uppercase headline from a per-language text asset whenever enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Headlines : MonoBehaviour 
{
	const int LANG_ID_EN = 0;
	const int LANG_ID_ES = 1;
	const int LANG_ID_LATAM = 2;
	public TextAsset[] texts;
    int languageId;
	
	private string[] lines;
	private Text m_Text;
	
	private void Awake()
	{
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            languageId = LANG_ID_ES;
            // Spanish with any locale other than es_ES takes the Latin American list.
            if (Core.Native.GetCurrentLocale() != "es_ES")
            {
                // Latin american spanish
                languageId = LANG_ID_LATAM;
            }
        }
        else
        {
            languageId = LANG_ID_EN;
        }
		m_Text = GetComponent<Text>();
		
		Font font = Language.GetAsset(m_Text.font.name) as Font;
		if(font != null)
		{
			m_Text.font = font;
		}
		
		// Requires texts ordered English, Spanish, Latin American, with one headline per line.
		lines = texts[languageId].text.Split('\n');
	}
	
	private void OnEnable()
	{
		// Integer Range excludes the upper bound, so three lines give an index of 0 to 2.
		int index = Random.Range(0, lines.Length);
		string line = lines[index];
		m_Text.text = line.ToUpperInvariant();
	}
}
