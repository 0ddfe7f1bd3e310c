/*
 * Splices the content of another XAML document into the current output. It resolves the included
 * document and picks the assembly its content belongs to. The children of the included root are
 * then processed under that assembly before the previous assembly is restored.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Telerik.BuildTasks.XmlLinq
{
    internal sealed class IncludeKnownElementProcessor : XmlDocumentProcessor
    {
        public override XName Name
        {
            get { return PreprocessorNames.IncludeElement; }
        }

        protected internal override bool Process(XElement input, XNode output)
        {
            Uri documentUri = this.ResolveDocumentUri(input);
            // A URI that cannot be resolved leaves the directive reported as not handled.
            if (documentUri == null)
            {
                return false;
            }

            XDocument includedDoc = this.ResolveDocument(input, documentUri);

            // if the root of the included document has assembly demand attribute the assembly is 
            // resolved according to that. otherise the assembly resolution is derived.
            var assemblyInstruction = includedDoc.Nodes()
                                  .OfType<XProcessingInstruction>()
                                  .LastOrDefault(a => a.Target == "assembly");
            // Only the last assembly instruction at document level counts, and blank data is
            // treated as absent.
            string documentAssembly = assemblyInstruction != null && !string.IsNullOrWhiteSpace(assemblyInstruction.Data)
                                        ? assemblyInstruction.Data.Trim() 
                                        : null;
            documentAssembly = documentAssembly ?? Context.AssemblyFromUri(documentUri);

            string oldAssembly = Context.Assembly;
            if (documentAssembly != null)
            {
                Context.Assembly = documentAssembly;
            }
            try
            {
                // The pattern node()/node() selects children of the top-level nodes. The included
                // root's own tag and attributes are therefore left out, and only its content is
                // processed.
                var children = includedDoc.XPathEvaluate("node()/node()") as System.Collections.IEnumerable;
                if (children != null)
                {
                    Context.Process(children.OfType<XObject>(), output);
                }
            }
            finally
            {
                // Restored in finally so an error during processing does not leave the included
                // document's assembly in the context.
                if (documentAssembly != null)
                {
                    Context.Assembly = oldAssembly;
                }
            }
            return true;
        }
    }
}
