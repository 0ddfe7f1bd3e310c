/*
 * Handles the namespace-mapping directive. It requires both the from and to namespace attributes
 * and, when both are present, registers a mapping between them with the context. The directive
 * always counts as handled.
 */
using System.Linq;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class NamespaceMappingKnownElementProcessor : KnownElementProcessor
    {
        public override XName Name
        {
            get
            {
                return PreprocessorNames.NamespaceMappingElement;
            }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            bool success = true;

            string from;
            success &= this.RequireAttribute(input, PreprocessorNames.FromNamespaceAttribute, out from);

            string to;
            success &= this.RequireAttribute(input, PreprocessorNames.ToNamespaceAttribute, out to);

            if (success)
            {
                // The strings convert implicitly to XNamespace.
                Context.AddNamespaceMapping(from, to);
            }

            return true;
        }
    }
}
