namespace ArtOfTest.Common
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;

    internal static class XmlGenerator
    {
        public static string GetXml(ITargetElement element)
        {
            // The output is indented and starts with an XML declaration node.
            return GetNodeAsXmlString(true, GetXmlDocument(element));
        }

        internal static string GetNodeAsXmlString(bool indent, XmlNode node)
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            XmlTextWriter xtw = new XmlTextWriter(sw);

            xtw.Formatting = indent ? Formatting.Indented : Formatting.None;

            node.WriteTo(xtw);

            xtw.Close();
            sw.Close();

            return sb.ToString();
        }

        private static XmlDocument GetXmlDocument(ITargetElement root)
        {
            XmlDocument doc = new XmlDocument();
            // Created with empty version and encoding, so only whatever XmlDocument writes by
            // default appears.
            XmlNode declaration = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            XmlDocumentFragment fragment = doc.CreateDocumentFragment();
            doc.AppendChild(declaration);
            BuildXml(doc, fragment, root);
            doc.AppendChild(fragment);

            return doc;
        }


        private static void BuildXml(XmlDocument doc, XmlNode parent, ITargetElement element)
        {
            XmlNode node = null;
            
            switch (element.ParsedElement.ParsingType)
            {
                case ParsedElementType.Markup:
                    // make sure we don't XML encode the tag name -- it causes issues
                    // if it contains a dash
                    node = doc.CreateNode(XmlNodeType.Element, element.ParsedElement.TagName, "");
                    var attribs = element.ParsedElement.Attributes;

                    foreach (string key in attribs)
                    {
                        // we have found a non standard tag (btn) that gets trhough
                        //  parsing ok, but some of the attributes for it cause the xml writer to throw
                        //  intial case was something like "data-dojo-type" as an attr - encoding didnt fix it, since it's valid
                        //  NOTE - its different to verify / encode for attributes vs child nodes.
                        string attribName = String.Empty;

                        try
                        {
                            // Valid names pass unchanged. Invalid ones are escaped by EncodeName
                            // as _xHHHH_ sequences, so the attribute names in the output may
                            // differ from the HTML.
                            attribName = System.Xml.XmlConvert.VerifyName(key);
                        }
                        catch (XmlException)
                        {
                            attribName = System.Xml.XmlConvert.EncodeName(key);
                        }

                        XmlAttribute attr = doc.CreateAttribute(attribName);
                        attr.Value = attribs.Get(key);
                        node.Attributes.Append(attr);
                    }
                    break;
                case ParsedElementType.DocType:
                    // just skip it
                    break;
                default:
                    node = doc.CreateNode(XmlNodeType.Text, "", "");
                    // Literal text and comments are written as XML text nodes; writing them
                    // escapes "<" and "&".
                    node.Value = element.ParsedElement.ToString();
                    break;
            }

            if (node != null)       // for some reason doctype elements were causing null ref
            {
                parent.AppendChild(node);
            }

            ITargetElement[] children = element.GetChildren();
            foreach (ITargetElement child in children)
            {
                // we could have a doctype
                if (node == null)
                {
                    BuildXml(doc, parent, child);
                }
                else
                {
                    BuildXml(doc, node, child);
                }
            }
        }
    }
}
