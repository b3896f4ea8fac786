/*
 * Loads the texts table once for the whole program, keeping one instance across level loads, and
 * returns a text by id in the chosen language.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

// Texts table: a line an id, a column a language (header "ID<TAB>en<TAB>fr").
public class LANG : MonoBehaviour
{
	public static LANG manager;

	public TextAsset textsTable;
	public string lang;

	private Dictionary<string, string> texts = new Dictionary<string, string>();

	void Awake()
	{
		if (!manager)
		{
			manager = this;
			DontDestroyOnLoad(gameObject);
			// Carriage returns and blank lines are dropped, then each row is split on tabs; row 0
			// is the header of language codes.
			string[][] rows = textsTable.text.Replace("\r", "").Split('\n').Where(l => l != "").Select(l => l.Split('\t')).ToArray();
			// The code comes from the neutral culture whose English name equals the system
			// language, so French gives "fr"; when no header column matches, "en" is used.
			lang = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.EnglishName == Application.systemLanguage.ToString()).Select(c => c.TwoLetterISOLanguageName).FirstOrDefault();
			if (!rows[0].Contains(lang))
				lang = "en";
			int column = System.Array.IndexOf(rows[0], lang);
			foreach (string[] row in rows.Skip(1))
				texts[row[0]] = row[column];
		}
		else
			Destroy(gameObject);
	}

	public string TEXT(string id)
	{
		// An id missing from the table throws KeyNotFoundException.
		return texts[id];
	}
}
