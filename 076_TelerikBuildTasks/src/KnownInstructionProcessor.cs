/*
 * Abstract base for processing-instruction processors that each declare a target.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks
{
    internal abstract class KnownInstructionProcessor : Processor<XProcessingInstruction>
    {
        public abstract string Target { get; }
    }
}
