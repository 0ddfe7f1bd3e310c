/*
 * Copies an ordinary element into the output. When its compile-time condition attribute evaluates
 * false, the element's own tag is dropped, but its attributes and children are still processed
 * against the parent output. A kept element gets its namespace remapped through the context and is
 * handed to Context.Output. Its content is processed only if it ended up attached to a document.
 * Its key is recorded as an available resource in that case and as an optional resource otherwise.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal class ChildElementProcessor : Processor<XElement>
    {
        protected internal override bool Process(XElement input, XNode output)
        {
            bool shouldOutput = true;
            var condAttribute = input.Attribute(PreprocessorNames.CompileNamespaceConditionAttribute);
            if (condAttribute != null)
            {
                var condText = condAttribute.Value;
                shouldOutput = Context.Evaluate(condText);
            }

            if (shouldOutput)
            {
                XName name = input.Name;
                // When output is not an element, its parent element is passed instead.
                var configuredNs = Context.RequireNamespace(input, output as XElement ?? output.Parent, name.Namespace);

                XName newName = configuredNs.Namespace + name.LocalName;
                XElement newElement = new XElement(newName);
                Context.Output(newElement, output);

                // A new element with no document after Context.Output was not placed in the tree.
                // Its key is then only offered as an optional resource, and its content is
                // skipped.
                if (newElement.Document == null)
                {
                    this.AddOptionalResource(input, output);
                }
                else 
                {
                    this.AddAvailableResource(input);
                }

                if (newElement.Document != null)
                {
                    // The condition attribute is excluded so it is never processed onto the new
                    // element.
                    Context.Process(input.Attributes().Where(att => att.Name != PreprocessorNames.CompileNamespaceConditionAttribute), newElement);
                    Context.Process(input.Nodes(), newElement);
                }
            }
            else
            {
                // Mute and Unmute bracket the processing of this element's attributes and children
                // against the parent output. Keep the calls paired so the parent is restored for
                // its later siblings.
                AttributePrinting.MuteAttributes(output);
                Context.Process(input.Attributes().Where(att => att.Name != PreprocessorNames.CompileNamespaceConditionAttribute), output);
                Context.Process(input.Nodes(), output);
                AttributePrinting.UnmuteAttributes(output);
            }

            return true;
        }

        private void AddAvailableResource(XElement input)
        {
            var attribute = input.Attribute(PreprocessorNames.XKeyAttribute);
            if (attribute != null)
            {
                var key = attribute.Value;
                // Blank keys and keys that IsMarkupExtension accepts are not recorded as
                // resources.
                if (!String.IsNullOrWhiteSpace(key) && !key.IsMarkupExtension())
                {
                    Context.AddAvailableResource(key);
                }
            }
        }

        private void AddOptionalResource(XElement input, XNode output)
        {
            var attribute = input.Attribute(PreprocessorNames.XKeyAttribute);
            if (attribute != null)
            {
                var key = attribute.Value;
                if (!String.IsNullOrWhiteSpace(key) && !key.IsMarkupExtension())
                {
                    Context.AddOptionalResource(key, input, output);
                }
            }
        }
    }
}
