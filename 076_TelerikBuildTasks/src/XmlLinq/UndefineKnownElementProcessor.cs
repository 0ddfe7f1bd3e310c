/*
 * Handles the undefine directive. It reads the required symbol attribute and, when present,
 * undefines that symbol in the context. It produces no output and always reports the directive as
 * handled.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class UndefineKnownElementProcessor : KnownElementProcessor
    {
        public override XName Name
        {
            get
            {
                return PreprocessorNames.UndefineElement;
            }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            bool success = true;

            string symbol;
            success &= this.RequireAttribute(input, PreprocessorNames.SymbolAttribute, out symbol);

            if (success)
            {
                Context.UndefineSymbol(symbol);
            }

            return true;
        }
    }
}
