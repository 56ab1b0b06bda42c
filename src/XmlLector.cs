using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Loads localized strings from the XML asset into static tables: English and the entry matching
/// the system language.
/// </summary>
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

    /// <summary>
    /// The tables are static, so every Awake rebuilds them, and GetString called before any Awake
    /// returns the fallback.
    /// </summary>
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
        System.Xml.XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("language");
        int num = 0;
        System.Xml.XmlNode xmlNode;
        System.Xml.XmlNodeList xmlNodeList2;
        bool flag;
        bool flag2;
        System.Xml.XmlNode xmlNode2;
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(xmlNodeList);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                xmlNode = (System.Xml.XmlNode)RuntimeServices.Coerce(obj, typeof(System.Xml.XmlNode));
                xmlNodeList2 = xmlNode.ChildNodes;
                UnityRuntimeServices.Update(enumerator, xmlNode);
                flag = false;
                flag2 = false;
                {
                    IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(xmlNodeList2);
                    while (enumerator2.MoveNext())
                    {
                        object obj2 = enumerator2.Current;
                        xmlNode2 = (System.Xml.XmlNode)RuntimeServices.Coerce(obj2, typeof(System.Xml.XmlNode));
                        // A "Name" child picks the table for the following siblings, so Name must
                        // come before the strings of its language.
                        if (xmlNode2.Name == "Name")
                        {
                            if (xmlNode2.InnerText == "English")
                            {
                                flag = true;
                                num++;
                            }
                            else
                            {
                                // Compared with the SystemLanguage enum name, e.g. "Spanish".
                                if (xmlNode2.InnerText == RuntimeServices.op_Addition(string.Empty, (object)Application.systemLanguage))
                                {
                                    flag2 = true;
                                    num++;
                                }
                            }
                        }
                        else
                        {
                            if (flag)
                            {
                                // If a key repeats, the first value wins.
                                if (!XmlLector.stringsEng.ContainsKey(xmlNode2.Name))
                                {
                                    XmlLector.stringsEng.Add(xmlNode2.Name, (object)xmlNode2.InnerText);
                                    UnityRuntimeServices.Update(enumerator2, xmlNode2);
                                }
                            }
                            else
                            {
                                if (flag2)
                                {
                                    if (!XmlLector.stringsSpec.ContainsKey(xmlNode2.Name))
                                    {
                                        XmlLector.stringsSpec.Add(xmlNode2.Name, (object)xmlNode2.InnerText);
                                        UnityRuntimeServices.Update(enumerator2, xmlNode2);
                                    }
                                }
                            }
                        }
                    }
                }
                // The loop stops once both English and the system language are found; when the
                // system language is English, only the English table fills.
                if (num == this.maxLangs)
                {
                    break;
                }
                flag = false;
                flag2 = false;
            }
        }
        // Only one table is kept: the system language one if it has any entries, otherwise
        // English.
        if (XmlLector.stringsSpec.Count > 0)
        {
            ((IDictionary)XmlLector.stringsEng).Clear();
            XmlLector.stringsEng = null;
        }
        else
        {
            ((IDictionary)XmlLector.stringsSpec).Clear();
            XmlLector.stringsSpec = null;
        }
    }

    /// <summary>
    /// Returns nameIfNull when the key is missing; keys missing from the system language table do
    /// not fall back to English.
    /// </summary>
    public static string GetString(string name, string nameIfNull, bool formatLine)
    {
        string text = nameIfNull;
        if (!RuntimeServices.EqualityOperator(XmlLector.stringsSpec, null))
        {
            if (XmlLector.stringsSpec.Count > 0 && XmlLector.stringsSpec.ContainsKey(name))
            {
                text = (string)RuntimeServices.Coerce(XmlLector.stringsSpec[name], typeof(string));
            }
        }
        else
        {
            if (!RuntimeServices.EqualityOperator(XmlLector.stringsEng, null))
            {
                if (XmlLector.stringsEng.ContainsKey(name))
                {
                    text = (string)RuntimeServices.Coerce(XmlLector.stringsEng[name], typeof(string));
                }
            }
        }
        return !formatLine ? text : text.Replace("\\n", "\n");
    }
}
