/*
 * Loads localized strings from an XML TextAsset into static tables, one for English and one for
 * the device's system language, and keeps only one of them. GetString is static, so any script can
 * look up text after some instance's Awake has run. Before that, both tables are null and every
 * lookup returns its fallback. A second instance's Awake would rebuild the tables.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class XmlLector : MonoBehaviour
{
    public TextAsset dictionary;

    private static Hashtable stringsEng;

    private static Hashtable stringsSpec;

    private int maxLangs;

    public XmlLector()
    {
        this.maxLangs = 2;
    }

    public virtual void Awake()
    {
        XmlLector.stringsEng = new Hashtable();
        XmlLector.stringsSpec = new Hashtable();
        this.ReadXml();
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void ReadXml()
    {
        System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(this.dictionary.text);
        // Each language element is expected to hold a Name child followed by string elements keyed
        // by their tag name.
        System.Xml.XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("language");
        int langsFound = 0;
        foreach (System.Xml.XmlNode language in xmlNodeList)
        {
            bool isEnglish = false;
            bool isSpec = false;
            // Strings that come before the Name child are skipped, because neither flag is set
            // yet.
            foreach (System.Xml.XmlNode node in language.ChildNodes)
            {
                if (node.Name == "Name")
                {
                    if (node.InnerText == "English")
                    {
                        isEnglish = true;
                        langsFound++;
                    }
                    else
                    {
                        // The name is compared with the SystemLanguage enum name, for example
                        // "Spanish".
                        if (node.InnerText == Application.systemLanguage.ToString())
                        {
                            isSpec = true;
                            langsFound++;
                        }
                    }
                }
                else
                {
                    if (isEnglish)
                    {
                        // When a key is duplicated, the first value wins.
                        if (!XmlLector.stringsEng.ContainsKey(node.Name))
                        {
                            XmlLector.stringsEng.Add(node.Name, node.InnerText);
                        }
                    }
                    else
                    {
                        if (isSpec)
                        {
                            if (!XmlLector.stringsSpec.ContainsKey(node.Name))
                            {
                                XmlLector.stringsSpec.Add(node.Name, node.InnerText);
                            }
                        }
                    }
                }
            }
            // The loop stops after two matching Name entries; otherwise every language element is
            // read.
            if (langsFound == this.maxLangs)
            {
                break;
            }
        }
        // If any system-language string was found, English is dropped entirely. A key missing from
        // the system-language table then gets the caller's fallback, not the English text.
        if (XmlLector.stringsSpec.Count > 0)
        {
            XmlLector.stringsEng.Clear();
            XmlLector.stringsEng = null;
        }
        else
        {
            XmlLector.stringsSpec.Clear();
            XmlLector.stringsSpec = null;
        }
    }

    public static string GetString(string name, string nameIfNull, bool formatLine)
    {
        string text = nameIfNull;
        if (XmlLector.stringsSpec != null)
        {
            if (XmlLector.stringsSpec.Count > 0 && XmlLector.stringsSpec.ContainsKey(name))
            {
                text = (string)XmlLector.stringsSpec[name];
            }
        }
        else
        {
            if (XmlLector.stringsEng != null)
            {
                if (XmlLector.stringsEng.ContainsKey(name))
                {
                    text = (string)XmlLector.stringsEng[name];
                }
            }
        }
        // With formatLine set, each backslash-n pair is replaced by a real newline.
        return !formatLine ? text : text.Replace("\\n", "\n");
    }
}
