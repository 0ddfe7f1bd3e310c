using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace ArtOfTest.Common
{
	internal static class XmlGenerator
	{
        /// <summary>
        /// Get xml string from element's parsed html.
        /// </summary>
        /// <param name="element">Element to generate xml from its parsedElement</param>
        /// <returns>Xml as string</returns>
        public static string GetXml(ITargetElement element)
        {
			// The declaration node and the element tree are indented together into a single
			// string.
			return GetNodeAsXmlString(true, GetXmlDocument(element));
		}

        #region Private Utility Methods

        /// <summary>
        /// Gets THe specified node as an xml formatted text
        /// </summary>
        /// <param name="indent">Flag to indicate if the text should be indented</param>
        /// <param name="node">The node to convert as formatted xml text</param>
        /// <returns>The node as xml</returns>
        internal static string GetNodeAsXmlString(bool indent, XmlNode node)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            using (StringWriter stringWriter = new StringWriter(sb))
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
                {
                    xmlWriter.Formatting = indent ? Formatting.Indented : Formatting.None;

                    // Get the node as xml
                    node.WriteTo(xmlWriter);

                    // close the writers
                    xmlWriter.Close();
                    stringWriter.Close();
                }
            }

            return sb.ToString();
        }      
        
        /// <summary>
        /// Builds an XmlDocument tree within which the contents of the specified element's
        /// markup along with child elements are traversed.
        /// </summary>
        private static XmlDocument GetXmlDocument(ITargetElement root)
		{
			XmlDocument doc = new XmlDocument();
			// The declaration is created with an empty version and encoding, so those attributes
			// come from the XmlDocument defaults.
			XmlNode xmlDecl = doc.CreateNode(XmlNodeType.XmlDeclaration,"","");
			XmlDocumentFragment docFrag =doc.CreateDocumentFragment();
			doc.AppendChild(xmlDecl);							
			// The tree is built in a fragment and attached after the declaration, so that the
			// declaration stays the document's first child.
			BuildXml(doc, docFrag, root);
			doc.AppendChild(docFrag);			
			return doc;
		}		
        private static void BuildXml(XmlDocument doc, XmlNode parent, ITargetElement element)
		{			
			XmlNode e = null;
			NameValueCollection atts;
			switch (element.ParsedElement.ParsingType)
            {                
				case ParsedElementType.Markup:
                    e = doc.CreateNode(XmlNodeType.Element, element.ParsedElement.TagName, "");
					atts = element.ParsedElement.Attributes;
					// Attribute names from HTML may not be valid XML names; a name that VerifyName
					// rejects is escaped with EncodeName so that the document can still be
					// written.
					foreach(string key in atts)
					{
					    string name = string.Empty;
					    try
					    {
					        name = XmlConvert.VerifyName(key);
					    }
					    catch (XmlException)
					    {
					        name = XmlConvert.EncodeName(key);
					    }
					    XmlAttribute xmlatt = doc.CreateAttribute(name);
						xmlatt.Value = atts.Get(key);
						e.Attributes.Append(xmlatt);
					}
					break;
                case ParsedElementType.DocType:
					// Doctypes yield no node; their children are attached to the current parent
					// instead of being dropped.
					break;
				// Text, comments and other non-markup types all become XML text nodes, so comments
				// appear as literal text.
				default: // default handles plain text nodes
                    e = doc.CreateNode(XmlNodeType.Text, "", "");
					e.Value = element.ParsedElement.ToString();
					break;
			}
			if(e != null)
			{
				parent.AppendChild(e);				
			}
			foreach(ITargetElement child in element.GetChildren())
			{
				if(e == null)
				{
					BuildXml(doc, parent, child);
				}
				else
				{
					BuildXml(doc, e, child);
				}
			}

		}

        #endregion
    }
}
