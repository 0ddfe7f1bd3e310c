/*
 * Handles the attribute-filter directive. It reads the required name, which may carry one
 * namespace prefix, and resolves that prefix against the namespaces in scope on the directive
 * element. The resulting XName is registered with the context as a filtered attribute, which
 * IsFilteredAttribute can later report.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class AttributeFilterKnownElementProcessor : KnownElementProcessor
    {
        public override XName Name
        {
            get
            {
                return PreprocessorNames.AttributeFilterElement;
            }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            bool success = true;

            string elementName;
            success &= this.RequireAttribute(input, PreprocessorNames.NameAttribute, out elementName);

            XName name = null;
            if (success)
            {
                // For example "x:Key" splits into prefix "x" and local name "Key", while "a:b:c"
                // gives three segments and is rejected with a warning.
                string[] nameSegments = elementName.Split(':');
                if (nameSegments.Length > 2)
                {
                    this.LogAttributeWarning(input, PreprocessorNames.NameAttribute, "Expected element name with optional prefix. Found multiple ':' occurrences.");
                    success = false;
                }
                else if (nameSegments.Length == 2)
                {
                    string prefix = nameSegments[0];
                    string localName = nameSegments[1];
                    XNamespace ns = input.GetNamespaceOfPrefix(prefix);
                    if (ns == null)
                    {
                        this.LogAttributeWarning(input, PreprocessorNames.NameAttribute, "Prefix '{0}' is not declared in scope.", prefix);
                        success = false;
                    }
                    else
                    {
                        name = ns + localName;
                    }
                }
                else if (nameSegments.Length == 1)
                {
                    // No prefix gives a name in no namespace; a default xmlns in scope is not
                    // applied, matching how XML treats unprefixed attribute names.
                    string localName = nameSegments[0];
                    name = localName;
                }
            }

            if (success)
            {
              Context.AddFilteredAttribute(name);
            }

            // The directive is reported as handled whether or not a name was registered.
            return true;
        }
    }
}
