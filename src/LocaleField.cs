/*
 * XML-serialisable named entry that holds translations keyed by language. GetTranslate returns the
 * matching TranslatedString's name, or a fixed message when that language has no entry.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class LocaleField
{
   

    [XmlArray("fields"), XmlArrayItem("TranslatedString")]
    public Dictionary<string, TranslatedString> translates = new Dictionary<string, TranslatedString>();

    private string _name;

    [XmlAttribute("name")]
    public string name{ 
        get 
        { 
            return _name; 
        } 
        set 
        { 
            _name = value; 
        }
    }
    
    public string GetTranslate(string currentLanguage)
    {
        if (translates.ContainsKey(currentLanguage))
        {
            return translates[currentLanguage].name;
        }
        // A missing language yields this literal text rather than null, so callers always get a
        // string to display.
        return "no translate for this language";
    }

}
