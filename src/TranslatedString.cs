/*
 * XML-serialisable translation. lang is written as an XML attribute, while name, a plain property
 * over _name, is serialised as an element by default.
 */
using System.Xml.Serialization;

public class TranslatedString {

    
    private string _name;

    [XmlAttribute("lang")]
    public string lang;
    public string name {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }
}
