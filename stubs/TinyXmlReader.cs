// Stand-in for TinyXmlReader, the small third-party XML reader that LocalizationPC reads its files
// with. Written for this project, not the original's code: the parsing is handed on to System.Xml.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class TinyXmlReader
{
    public bool isOpeningTag;
    public string tagName;
    public string content;

    private List<KeyValuePair<bool, XElement>> tags = new List<KeyValuePair<bool, XElement>>();
    private int index = -1;

    public TinyXmlReader(string text)
    {
        AddTags(XDocument.Parse(text).Root);
    }

    private void AddTags(XElement element)
    {
        tags.Add(new KeyValuePair<bool, XElement>(true, element));
        foreach (XElement child in element.Elements())
            AddTags(child);
        tags.Add(new KeyValuePair<bool, XElement>(false, element));
    }

    /// <summary>Moves to the next opening or closing tag; false after the last one.</summary>
    public bool Read()
    {
        if (++index >= tags.Count)
            return false;
        XElement element = tags[index].Value;
        isOpeningTag = tags[index].Key;
        tagName = element.Name.LocalName;
        content = isOpeningTag ? string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)) : "";
        return true;
    }
}
