/*
 * Stand-in for the XMLReader plug-in script: read parses XML text with System.Xml and returns a
 * node for the document itself, whose children[0] is the document element.
 */
using System.Xml;

public class XMLReader
{
    public XMLNode read(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        return new XMLNode(document);
    }
}
