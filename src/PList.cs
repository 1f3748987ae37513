/*
 * Reads an Apple property-list XML document into a dictionary keyed by the top-level dict's keys.
 * Every Load path ends in Load(XDocument), which walks plist then dict and hands its children to
 * Parse. ParseValue turns each value element into a .NET object and recurses through nested dict
 * and array elements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

public class PList : Dictionary<string, object>
{
    public PList()
    {
    }

    public PList(string file)
    {
        Load(file);
    }

    public PList(XmlReader reader)
    {
        Load(reader);
    }

    public PList(XDocument doc)
    {
        Load(doc);
    }

    public void Load(string file)
    {
        // Only the file path clears old entries; loading an XmlReader or XDocument directly merges
        // into the existing keys and overwrites matching ones.
        this.Clear();
        XmlReaderSettings settings = new XmlReaderSettings();
        // Plist files carry a DOCTYPE line, so the DTD must be allowed; the null resolver keeps it
        // from fetching the external DTD.
        settings.ProhibitDtd = false;
        settings.XmlResolver = null;
        using (XmlReader reader = XmlReader.Create(file, settings))
        {
            Load(reader);
        }
    }

    public void Load(XDocument doc)
    {
        XElement plist = doc.Element("plist");
        XElement dict = plist.Element("dict");
        IEnumerable<XElement> elements = dict.Elements();
        Parse(this, elements);
    }

    public void Load(XmlReader reader)
    {
        Load(XDocument.Load(reader));
    }

    void Parse(PList dict, IEnumerable<XElement> elements)
    {
        // Children alternate key then value, so <key>n</key><integer>3</integer> stores n = 3;
        // with an odd count, ElementAt(i + 1) throws on the last key.
        for (int i = 0; i < elements.Count(); i += 2)
        {
            XElement keyElm = elements.ElementAt(i);
            XElement valueElm = elements.ElementAt(i + 1);
            dict[keyElm.Value] = ParseValue(valueElm);
        }
    }

    List<object> ParseArray(IEnumerable<XElement> elements)
    {
        List<object> ret = new List<object>();
        foreach (var elm in elements)
        {
            var value = ParseValue(elm);
            ret.Add(value);
        }
        return ret;
    }

    /// <summary>
    /// Maps string to string, integer or int to int, real to float, true and false to bool, dict to
    /// a nested PList and array to List&lt;object&gt;; any other tag, such as date or data, throws
    /// ArgumentException.
    /// </summary>
    object ParseValue(XElement val)
    {
        switch (val.Name.ToString())
        {
            case "string":
                if (val.Value == null)
                    return string.Empty;
                return val.Value;
            case "integer":
            case "int":
                // An empty integer element yields 0 instead of a parse error.
                if (val.Value == null || val.Value == string.Empty)
                    return 0;
                return int.Parse(val.Value);
            case "real":
                if (val.Value == null || val.Value == string.Empty)
                    return 0.0f;
                // A real is always written with a point, whatever the device's culture.
                return float.Parse(val.Value, CultureInfo.InvariantCulture);
            case "true":
                return true;
            case "false":
                return false;
            case "dict": {
                var anotherDict = new PList();
                Parse(anotherDict, val.Elements());
                return anotherDict;
                }
            case "array": {
                var ret = ParseArray(val.Elements());
                return ret;
                }
            default:
                throw new ArgumentException("Unsupported");
        }
    }
}
