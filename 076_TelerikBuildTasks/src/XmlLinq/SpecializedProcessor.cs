/*
 * Forwards input to Next only when it is actually a V, returning Next's result. Input of another
 * type, or a missing Next, gives false.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class SpecializedProcessor<T, V> : FilterProcessor<T, V>
        where T : XObject
        where V : T
    {
        protected internal override bool Process(T input, XNode output)
        {
            V specializedInput = input as V;
            if (specializedInput != null && this.Next != null)
            {
                return this.Next.Process(specializedInput, output);
            }
            
            return false;
        }
    }
}
