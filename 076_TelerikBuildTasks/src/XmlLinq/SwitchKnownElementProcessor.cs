/*
 * Handles the switch directive. Child case and default elements are checked in document order. The
 * first case whose condition holds, or the first default reached, has its content processed into
 * the output.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class SwitchKnownElementProcessor : OptionalContentKnownElementProcessor
    {
        public override XName Name
        {
            get
            {
                return PreprocessorNames.SwitchElement;
            }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            // Other child elements are ignored, and a default placed before a case wins. With no
            // match nothing is output, though the switch still counts as handled.
            foreach (XElement el in input.Elements())
            {
                if (el.Name == PreprocessorNames.CaseElement)
                {
                    bool success = this.EvaluateConditionAttribute(el);

                    if (success)
                    {
                        Context.Process(el.Nodes(), output);
                        return true;
                    }
                }
                else if (el.Name == PreprocessorNames.DefaultElement)
                {
                    Context.Process(el.Nodes(), output);
                    return true;
                }
            }

            return true;
        }
    }
}
