/*
 * Handles the if directive. Its children are processed straight into the current output, without
 * the directive tag, only when its condition attribute evaluates true. The directive always counts
 * as handled.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class IfKnownElementProcessor : OptionalContentKnownElementProcessor
    {
        public override XName Name
        {
            get
            {
                return PreprocessorNames.IfElement;
            }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            bool success = true;
            success &= this.EvaluateConditionAttribute(input);

            if (success)
            {
                Context.Process(input.Nodes(), output);
            }

            return true;
        }
    }
}
