/*
 * Stand-in for the XMLReader plug-in's XMLNode: an element's tag name, its attributes, its child
 * elements (XMLNode items) and its own text (cdata, text and CDATA sections joined). The node for
 * the document itself has an empty tag name and the document element as its only child.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class XMLNode
{
    public string tagName = string.Empty;
    public Dictionary<string, string> attributes = new Dictionary<string, string>();
    public ArrayList children = new ArrayList();
    public string cdata = string.Empty;

    public XMLNode(XmlNode node)
    {
        if (node is XmlElement)
        {
            tagName = node.Name;
            foreach (XmlAttribute attribute in node.Attributes)
            {
                attributes[attribute.Name] = attribute.Value;
            }
        }
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child is XmlElement)
            {
                children.Add(new XMLNode(child));
            }
            else if (child is XmlText || child is XmlCDataSection)
            {
                cdata += child.Value;
            }
        }
    }
}
