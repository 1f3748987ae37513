using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The game's strings in the current language. Each StringType is a property list under the path,
/// holding one dict of strings for every language; the chosen language is kept for the next launch.
/// </summary>
public class StringBagStorage
{
    private const string m_kLanguageKey = "Language";

    private string m_path;
    private SupportLanguage m_language;
    private Dictionary<string, string> m_strings = new Dictionary<string, string>();

    public static StringBagStorage Instance
    {
        get { return LogicDataManager.Instance.StringBagStorage; }
    }

    public StringBagStorage(string path)
    {
        m_path = path;
        ChangeLanguage((SupportLanguage)PlayerPrefs.GetInt(m_kLanguageKey, (int)SupportLanguage.kEnglish), false, true);
    }

    public void ChangeLanguage(SupportLanguage language, bool isSave, bool isReload)
    {
        m_language = language;
        if (isSave)
        {
            PlayerPrefs.SetInt(m_kLanguageKey, (int)language);
        }
        if (isReload)
        {
            load();
        }
    }

    /// <summary>
    /// A key with no string gives the key itself.
    /// </summary>
    public string GetString(string key)
    {
        string value;
        return m_strings.TryGetValue(key, out value) ? value : key;
    }

    private void load()
    {
        m_strings.Clear();
        for (StringType type = 0; type < StringType.Count; ++type)
        {
            TextAsset asset = Resources.Load<TextAsset>(m_path + type.ToString());
            PList bag = new PList(XDocument.Parse(asset.text));
            foreach (KeyValuePair<string, object> pair in (PList)bag[m_language.ToString()])
            {
                m_strings[pair.Key] = (string)pair.Value;
            }
        }
    }
}
