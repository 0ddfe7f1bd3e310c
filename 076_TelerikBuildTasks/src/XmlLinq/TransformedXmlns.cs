/*
 * Pairs a target XML namespace with the prefix wanted for it in the output.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal struct TransformedXmlns
    {
        public string DesiredPrefix;

        public XNamespace Namespace;
    }
}
