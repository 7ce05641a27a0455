/*
 * Loads localized strings from the "locales" XML resource the first time `Instance` is accessed.
 * They go into a map from field name to a per-language table. `getTranslate` looks a name up in
 * that map and asks the field for the text in `currentLanguage`.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.IO;

public class LocaleManager {

	private static LocaleManager instance;

	private Dictionary<string, LocaleField> translates;

	public string currentLanguage = "en";

	public LocaleManager()
	{
		initilizeItems();
	}

	public static LocaleManager Instance {
		get {
			if (instance == null) {
				instance = new LocaleManager();
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Reads locales &gt; LocaleField elements, each with a name attribute and fields &gt;
	/// TranslatedString children keyed by their lang attribute. `ToDictionary` throws if a name or
	/// a language within one field appears twice, and the cast fails if the resource is missing.
	/// </summary>
	private void initilizeItems()
	{
		var textAsset = (TextAsset) Resources.Load("locales");
		Stream stream = new MemoryStream(textAsset.bytes);
		
		XDocument xmlM = XDocument.Load(stream);
		var root = xmlM.Root;
		
		var _fields = root
			.Element("locales")
			.Elements("LocaleField")
			.Select(e => new LocaleField
			{
				name = (string)e.Attribute("name"),
				translates = e
					.Element("fields")
					.Elements("TranslatedString")
					.Select(p => new TranslatedString
					{
						lang = (string) p.Attribute("lang"),
						name = (string) p.Element("name")
					})
					.ToDictionary( f => f.lang)
			});
		translates = _fields.ToDictionary(t => t.name);
	}

	/// <summary>
	/// An unknown id returns a readable placeholder that includes the id, not null, so missing keys
	/// show on screen.
	/// </summary>
	public string getTranslate(string translateId)
	{
		if (translates.ContainsKey(translateId))
		{
			return translates[translateId].GetTranslate(currentLanguage);
		}
		return "there are not transtate for this ID " + translateId;
	}

}
