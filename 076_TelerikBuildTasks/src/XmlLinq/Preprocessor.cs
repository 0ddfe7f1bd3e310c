/*
 * Holds the handlers that rewrite each node of a XAML document through the preprocessor Context.
 * ProcessorStack tries its members in order until one returns true, while the two switches pick a
 * single handler by element name or instruction target. Each container passes its Context to the
 * handlers it holds, both on Add and whenever the Context changes, so one assignment at the top
 * reaches the whole tree. Attribute handlers drop filtered names, copy namespace declarations or
 * rewrite the rest into the output element. Element and instruction handlers record assembly and
 * namespace data in the Context and pull in external resource documents.
 */
namespace Telerik.BuildTasks.XmlLinq
{
    using System;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Linq;
    using System.Collections.Generic;
    using Telerik.BuildTasks.XamlPrinting;
    using System.IO;

    internal static class StringExtensions
    {
        /// <summary>
        /// True for a markup extension such as {Binding Path}; a value starting with the {} escape,
        /// like {}{0:N2}, is literal text and gives false.
        /// </summary>
        public static bool IsMarkupExtension(this string xKey)
        {
            return xKey.StartsWith("{") && !xKey.StartsWith("{}");
        }

    }

    /// <summary>
    /// A counted mute marker stored as an annotation on an XObject: each MuteAttributes must be
    /// paired with an UnmuteAttributes, and the marker is removed when the count returns to zero.
    /// After two mutes and one unmute, IsVocal is still false.
    /// </summary>
    internal static class AttributePrinting
    {
        public static void MuteAttributes(this XObject element)
        {
            var annotation = element.Annotation<AttributePrintingScope>();
            if (annotation == null)
            {
                annotation = new AttributePrintingScope();
                element.AddAnnotation(annotation);
            }

            annotation.MuteScope++;
        }

        /// <summary>
        /// Does nothing on an object that is not muted, so extra unmutes cannot push the count
        /// below zero.
        /// </summary>
        public static void UnmuteAttributes(this XObject element)
        {
            var annotation = element.Annotation<AttributePrintingScope>();
            if (annotation != null)
            {
                annotation.MuteScope--;
                if (annotation.MuteScope == 0)
                {
                    element.RemoveAnnotations<AttributePrintingScope>();
                }
            }
        }

        public static bool IsVocal(this XObject element)
        {
            return element.Annotation<AttributePrintingScope>() == null;
        }

        private class AttributePrintingScope
        {

            public int MuteScope
            {
                get;
                set;
            }
        }
    }

    internal class FilteredAttributeProcessor : Processor<XAttribute>
    {
        /// <summary>
        /// Returns true for names the Context filters out and writes nothing, so within a
        /// ProcessorStack a filtered attribute is consumed and never reaches the output.
        /// </summary>
        protected internal override bool Process(XAttribute input, XNode output)
        {
            return this.Context.IsFilteredAttribute(input.Name);
        }
    }

    internal class NamespaceAttributeProcessor : Processor<XAttribute>
    {
        protected internal override bool Process(XAttribute input, XNode output)
        {
            // Catches prefixed xmlns:foo declarations, which sit in the xmlns namespace, and the
            // bare default xmlns attribute, and copies them unchanged into the output.
            if (input.Name.Namespace == PreprocessorNames.Xmlns || input.Name == "xmlns")
            {
                XAttribute clone = new XAttribute(input);
                this.Context.Output(clone, output);
                return true;
            }

            return false;
        }
    }

    internal sealed class TransformAttributeProcessor : Processor<XAttribute>
    {
        protected internal override bool Process(XAttribute input, XNode output)
        {
            var inputElement = input.Parent;
            // When the output node is not an element, such as a text node, the attribute goes onto
            // that node's parent element.
            var outputElement = output as XElement ?? output.Parent;
            // The Context decides which output namespace stands for the attribute's namespace; the
            // new name is that namespace plus the original local name.
            var transformed = this.Context.RequireNamespace(inputElement, outputElement, input.Name.Namespace);
            var resolvedName = transformed.Namespace + input.Name.LocalName;
            var transformedValue = input.Value;
            transformedValue = this.Context.TransformAttributeValue(input, outputElement, transformedValue);
            var newAttribute = new XAttribute(resolvedName, transformedValue);
            this.Context.Output(newAttribute, outputElement);

            // Always returns true, so handlers added after this one to a ProcessorStack never see
            // an attribute.
            return true;
        }
    }

    internal class AssemblyLocationKnownElementProcessor : XmlDocumentProcessor
    {
        public override XName Name
        {
            get { return PreprocessorNames.AssemblyLocationElement; }
        }

        /// <summary>
        /// Maps the Uri attribute, resolved against this element's BaseUri, to the Assembly
        /// attribute in the Context. Both attributes are read even when the first is missing, so
        /// each gets a warning; the method returns true either way, so the element counts as
        /// consumed.
        /// </summary>
        protected internal override bool Process(XElement input, XNode output)
        {
            var result = true;

            string uriValue;
            result &= this.RequireAttribute(input, PreprocessorNames.UriAttribute, out uriValue);

            string assemblyValue;
            result &= this.RequireAttribute(input, PreprocessorNames.AssemblyAttribute, out assemblyValue);

            if (result)
            {
                // BaseUri must be an absolute URI here; the Uri constructor throws for an empty or
                // relative one.
                var documentUri = new Uri(input.BaseUri, UriKind.Absolute);
                var uri = new Uri(uriValue, UriKind.RelativeOrAbsolute);
                var resolvedUri = this.Context.ResolveUri(documentUri, uri);

                this.Context.AddUriForAssembly(resolvedUri, assemblyValue);
                // Only while DocumentAssembly is unknown: once a registered mapping covers the
                // root document URI, that assembly becomes both DocumentAssembly and the current
                // Assembly.
                if (this.Context.DocumentAssembly == null)
                {
                    var rootAssembly = this.Context.AssemblyFromUri(this.Context.RootDocumentUri);
                    if (rootAssembly != null)
                    {
                        this.Context.DocumentAssembly = rootAssembly;
                        this.Context.Assembly = rootAssembly;
                    }

                    if (this.Context.Assembly == null)
                    {
                        this.Context.Assembly = this.Context.DocumentAssembly;
                    }
                }
            }

            return true;
        }
    }

    internal class XmlnsPrefixKnownElementProcessor : XmlDocumentProcessor
    {
        public override XName Name
        {
            get { return PreprocessorNames.XmlnsPrefixElement; }
        }

        /// <summary>
        /// Registers a preferred prefix for a URI namespace of an assembly; all three attributes
        /// are required and each missing one is warned about. ElementProcessorSwitch still counts a
        /// false result as handled.
        /// </summary>
        protected internal override bool Process(XElement input, XNode output)
        {
            var result = true;

            string assemblyValue;
            result &= this.RequireAttribute(input, PreprocessorNames.AssemblyAttribute, out assemblyValue);

            string uriNsValue;
            result &= this.RequireAttribute(input, PreprocessorNames.UriNamespaceAttribute, out uriNsValue);

            string desiredPrefixValue;
            result &= this.RequireAttribute(input, PreprocessorNames.DesiredPrefixAttribute, out desiredPrefixValue);

            if (result)
            {
                this.Context.AddXmlnsPrefix(assemblyValue, uriNsValue, desiredPrefixValue);
                return true;
            }

            return false;
        }
    }

    internal class XmlnsDefinitionKnownElementProcessor : XmlDocumentProcessor
    {
        public override XName Name
        {
            get { return PreprocessorNames.XmlnsDefinitionElement; }
        }

        /// <summary>
        /// Links a CLR namespace of an assembly to a URI namespace in the Context, with the same
        /// rule that all three attributes are required.
        /// </summary>
        protected internal override bool Process(XElement input, XNode output)
        {
            var result = true;

            string assemblyValue;
            result &= this.RequireAttribute(input, PreprocessorNames.AssemblyAttribute, out assemblyValue);

            string clrNsValue;
            result &= this.RequireAttribute(input, PreprocessorNames.ClrNamespaceAttribute, out clrNsValue);

            string uriNsValue;
            result &= this.RequireAttribute(input, PreprocessorNames.UriNamespaceAttribute, out uriNsValue);

            if (result)
            {
                this.Context.AddXmlnsDefinition(assemblyValue, clrNsValue, uriNsValue);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Dispatches a processing instruction by its Target. It returns true whenever a handler is
    /// registered, whatever that handler returns, and false for unknown targets so an enclosing
    /// stack can try others.
    /// </summary>
    internal class ProcessingInstructionSwitch : Processor<XProcessingInstruction>
    {
        private IDictionary<string, KnownInstructionProcessor> instructionProcessors;

        public ProcessingInstructionSwitch()
        {
            this.instructionProcessors = new Dictionary<string, KnownInstructionProcessor>();
        }

        protected internal override bool Process(XProcessingInstruction input, XNode output)
        {
            KnownInstructionProcessor instructionProcessor = null;
            if (this.instructionProcessors.TryGetValue(input.Target, out instructionProcessor))
            {
                instructionProcessor.Process(input, output);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a second handler with the same Target; the
        /// new handler takes the current Context at once.
        /// </summary>
        internal void Add(KnownInstructionProcessor elementProcessor)
        {
            this.instructionProcessors.Add(elementProcessor.Target, elementProcessor);
            elementProcessor.Context = this.Context;
        }

        protected override void OnContextChanged(IPreprocessorContext oldValue, IPreprocessorContext newValue)
        {
            foreach (var pair in this.instructionProcessors)
            {
                pair.Value.Context = newValue;
            }
        }
    }

    /// <summary>
    /// Base for a handler that passes a narrower node type V on to Next. Setting Next or changing
    /// Context pushes this Context down to Next, so the chain can be built before or after the
    /// context is assigned.
    /// </summary>
    internal abstract class FilterProcessor<T, V> : Processor<T>
        where T : XObject
        where V : T
    {
        private Processor<V> next;

        public FilterProcessor()
        {
        }

        public Processor<V> Next
        {
            get
            {
                return this.next;
            }
            set
            {
                if (this.next != value)
                {
                    this.next = value;
                    this.PropagateContext();
                }
            }
        }

        protected override void OnContextChanged(IPreprocessorContext oldValue, IPreprocessorContext newValue)
        {
            base.OnContextChanged(oldValue, newValue);
            this.PropagateContext();
        }

        private void PropagateContext()
        {
            if (this.Next != null)
            {
                this.Next.Context = this.Context;
            }
        }
    }

    internal class AssemblyInstructionProcessor : KnownInstructionProcessor
    {
        public override string Target
        {
            get { return "assembly"; }
        }

        /// <summary>
        /// For &lt;?assembly Name ?&gt; the trimmed data becomes the current Assembly, and an empty
        /// instruction sets it to null. DocumentAssembly is set as well, but only while it is still
        /// null.
        /// </summary>
        protected internal override bool Process(XProcessingInstruction input, XNode output)
        {
            var instructionData = input.Data;
            var result = string.IsNullOrWhiteSpace(instructionData) ? null : instructionData.Trim();

            this.Context.Assembly = result;
            if (this.Context.DocumentAssembly == null)
            {
                this.Context.DocumentAssembly = this.Context.Assembly;
            }

            return true;
        }
    }

    /// <summary>
    /// Tries its handlers in the order they were added and stops at the first that returns true;
    /// false means none handled the input.
    /// </summary>
    internal class ProcessorStack<T> : Processor<T> where T : XObject
    {
        private Processor<T>[] processors;

        public ProcessorStack()
        {
            this.processors = new Processor<T>[0];
        }

        /// <summary>
        /// Copies into an array one slot longer on every Add, keeping insertion order, and hands
        /// the new handler the current Context.
        /// </summary>
        public void Add(Processor<T> processor)
        {
            var temp = this.processors;
            this.processors = new Processor<T>[temp.Length + 1];
            temp.CopyTo(this.processors, 0);
            this.processors[temp.Length] = processor;
            processor.Context = this.Context;
        }

        protected override void OnContextChanged(IPreprocessorContext oldValue, IPreprocessorContext newValue)
        {
            for (int i = 0; i < this.processors.Length; i++)
            {
                this.processors[i].Context = this.Context;
            }
        }

        protected internal override bool Process(T input, XNode output)
        {
            for (int i = 0; i < this.processors.Length; i++)
            {
                var processor = this.processors[i];
                if (processor.Process(input, output))
                {
                    return true;
                }
            }

            return false;
        }
    }

    internal class ElementProcessorSwitch : Processor<XElement>
    {
        private IDictionary<XName, KnownElementProcessor> elementProcessors;

        public ElementProcessorSwitch()
        {
            this.elementProcessors = new Dictionary<XName, KnownElementProcessor>();
        }

        /// <summary>
        /// Same dispatch as ProcessingInstructionSwitch, keyed by the element's full XName,
        /// namespace included.
        /// </summary>
        protected internal override bool Process(XElement input, XNode output)
        {
            KnownElementProcessor instructionProcessor = null;
            if (this.elementProcessors.TryGetValue(input.Name, out instructionProcessor))
            {
                instructionProcessor.Process(input, output);
                return true;
            }

            return false;
        }

        internal void Add(KnownElementProcessor elementProcessor)
        {
            this.elementProcessors.Add(elementProcessor.Name, elementProcessor);
            elementProcessor.Context = this.Context;
        }

        protected override void OnContextChanged(IPreprocessorContext oldValue, IPreprocessorContext newValue)
        {
            foreach (var pair in this.elementProcessors)
            {
                pair.Value.Context = newValue;
            }
        }
    }

    internal sealed class ResourcesKnownElementProcessor : XmlDocumentProcessor
    {
        public override XName Name
        {
            get { return PreprocessorNames.ResourcesElement; }
        }

        /// <summary>
        /// Loads the document named by Source and runs the children of its top-level nodes through
        /// Context.Process while OutputMode is set to Ignore. Returns false only when Source is
        /// missing or blank.
        /// </summary>
        protected internal override bool Process(XElement input, XNode output)
        {
            var resolvedSource = this.ResolveDocumentUri(input);
            if (resolvedSource != null)
            {
                var document = this.ResolveDocument(input, resolvedSource);
                // The last top-level assembly instruction of the loaded document names its
                // assembly; without one, the Context maps the resolved URI to an assembly.
                var assemblyInstruction = document.Nodes().OfType<XProcessingInstruction>().LastOrDefault(a => a.Target == "assembly");

                string assembly = assemblyInstruction != null && !string.IsNullOrWhiteSpace(assemblyInstruction.Data) ? assemblyInstruction.Data.Trim() : null;
                assembly = assembly ?? this.Context.AssemblyFromUri(resolvedSource);

                // The previous Assembly is saved and restored in finally when it was replaced, so
                // an exception thrown while processing still puts it back.
                var currentAssembly = this.Context.Assembly;
                if (assembly != null)
                {
                    this.Context.Assembly = assembly;
                }

                try
                {
                    // node()/node() selects the children of the document's top-level nodes, that
                    // is the content of the root element, not the root itself.
                    var nodes = document.XPathEvaluate("node()/node()") as System.Collections.IEnumerable;
                    if (nodes != null)
                    {
                        var previousOutputMode = this.Context.OutputMode;
                        try
                        {
                            this.Context.OutputMode = OutputMode.Ignore;
                            foreach (XObject node in nodes.OfType<XObject>())
                            {
                                this.Context.Process(node, output);
                            }
                        }
                        finally
                        {
                            this.Context.OutputMode = previousOutputMode;
                        }
                    }
                }
                finally
                {
                    if (assembly != null)
                    {
                        this.Context.Assembly = currentAssembly;
                    }
                }

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Base for directives that load another document named by a Source attribute.
    /// </summary>
    internal abstract class XmlDocumentProcessor : KnownElementProcessor
    {
        protected Uri ResolveDocumentUri(XElement input)
        {
            string sourceAttributeValue;
            if (this.RequireAttribute(input, PreprocessorNames.SourceAttribute, out sourceAttributeValue))
            {
                var documentUri = new Uri(input.BaseUri, UriKind.Absolute);
                var uri = new Uri(sourceAttributeValue, UriKind.RelativeOrAbsolute);
                var resolvedSource = this.Context.ResolveUri(documentUri, uri);

                return resolvedSource;
            }

            return null;
        }

        protected XDocument ResolveDocument(XElement input, Uri uri)
        {
            XDocument document = null;

            // Every failure is logged and rethrown as a LoggedException wrapping the original. An
            // XmlException is reported at its position inside the loaded file, other failures at
            // the directive element.
            try
            {
                document = this.Context.Resolve(uri);
            }
            catch (XmlException e)
            {
                this.Context.LogError(string.Empty, string.Empty, string.Empty, e.SourceUri, e.LineNumber, e.LinePosition, e.LineNumber, e.LinePosition, "Include of {0} caused XmlException: {1}", e.SourceUri, e.Message);
                throw new LoggedException(e);
            }
            catch (FileNotFoundException ex)
            {
                this.LogElementError(input, "Error occured while resolving source '{0}': {1}", ex.FileName, ex.Message);
                throw new LoggedException(ex);
            }
            catch (DirectoryNotFoundException dex)
            {
                this.LogElementError(input, "Error occured while resolving: {0}", dex.Message);
                throw new LoggedException(dex);
            }
            catch (Exception e)
            {
                this.LogElementError(input, "Error occured while resolving source '{0}': {1}", uri, e.Message);
                throw new LoggedException(e);
            }

            return document;
        }
    }
}
