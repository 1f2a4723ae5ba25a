using System.Xml;

/// <summary>
/// Reads XML text into the XMLNode tree that XMLNode.cs walks. The returned root holds one
/// XMLNodeList per top-level tag name. In every element node each child tag name maps to an
/// XMLNodeList of those children in document order, each attribute is stored under "@name", and
/// the element's own text under "_text". Whitespace-only text between child tags is dropped; a
/// leaf always has a "_text", "" if empty.
/// </summary>
public class XMLParser
{
    public XMLNode Parse(string content)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.PreserveWhitespace = true;
        xmlDoc.LoadXml(content);

        XMLNode root = new XMLNode();
        AddElement(root, xmlDoc.DocumentElement);
        return root;
    }

    private void AddElement(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        XMLNodeList list = parent[element.Name] as XMLNodeList;
        if (list == null)
        {
            list = new XMLNodeList();
            parent[element.Name] = list;
        }
        list.Push(node);

        foreach (XmlAttribute attribute in element.Attributes)
        {
            node["@" + attribute.Name] = attribute.Value;
        }

        string text = string.Empty;
        bool hasChildren = false;
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement)
            {
                AddElement(node, (XmlElement)child);
                hasChildren = true;
            }
            else if (child is XmlCharacterData && !(child is XmlComment))
            {
                text += child.Value;
            }
        }
        if (!hasChildren || text.Trim().Length > 0)
        {
            node["_text"] = text;
        }
    }
}
