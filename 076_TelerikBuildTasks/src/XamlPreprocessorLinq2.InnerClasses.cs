/*
 * Builds the chain of processors that every node of a source document passes through on its way to
 * the output. The root stack holds specialized entries for elements, attributes and processing
 * instructions, plus text and comment processors, added in that order. Elements go to a stack
 * whose first entry is a switch of known preprocessor elements (include, conditions, defines,
 * resources, namespace and xmlns metadata), followed by processors for other elements. Attributes
 * go through namespace, filter and value-transform processors. The finished tree is wired back to
 * this instance as its context.
 */
namespace Telerik.BuildTasks
{
    using System.Xml.Linq;

    using Telerik.BuildTasks.XmlLinq;

    public partial class XamlPreprocessorLinq2 : IPreprocessorContext, ILog, IXamlPreprocessor2
    {
        public XamlPreprocessorLinq2()
        {
            var processorRoot = new ProcessorStack<XObject>();

            var processorElement = new ProcessorStack<XElement>();
            // The known-element switch groups every recognized preprocessor directive; it is added
            // to the element stack ahead of the two general element processors.
            var processorElementKnown = new ElementProcessorSwitch();
            processorElementKnown.Add(new IncludeKnownElementProcessor());
            processorElementKnown.Add(new IfKnownElementProcessor());
            processorElementKnown.Add(new SwitchKnownElementProcessor());
            processorElementKnown.Add(new DefineKnownElementProcessor());
            processorElementKnown.Add(new UndefineKnownElementProcessor());
            processorElementKnown.Add(new InlineResourceKnownElementProcessor());
            processorElementKnown.Add(new NamespaceMappingKnownElementProcessor());
            processorElementKnown.Add(new AttributeFilterKnownElementProcessor());
            processorElementKnown.Add(new ResourcesKnownElementProcessor());
            processorElementKnown.Add(new AssemblyLocationKnownElementProcessor());
            processorElementKnown.Add(new XmlnsDefinitionKnownElementProcessor());
            processorElementKnown.Add(new XmlnsPrefixKnownElementProcessor());

            var processorElementUnknownElement = new ElementToAttributeProcessor();
            var processorElementUnknownElementIgnored = new ChildElementProcessor();
            processorElement.Add(processorElementKnown);
            processorElement.Add(processorElementUnknownElement);
            processorElement.Add(processorElementUnknownElementIgnored);

            // Adapts the XObject-level root stack to the XElement stack, so element processors
            // receive typed elements.
            var processorElement2 = new SpecializedProcessor<XObject, XElement>();
            processorElement2.Next = processorElement;
            processorRoot.Add(processorElement2);

            var elementAttributeProcessor = new SpecializedProcessor<XObject, XAttribute>();

            var processStackAttribute = new ProcessorStack<XAttribute>();
            processStackAttribute.Add(new NamespaceAttributeProcessor());
            processStackAttribute.Add(new FilteredAttributeProcessor());
            processStackAttribute.Add(new TransformAttributeProcessor());

            elementAttributeProcessor.Next = processStackAttribute;

            processorRoot.Add(elementAttributeProcessor);

            processorRoot.Add(new TextProcessor());
            processorRoot.Add(new CommentProcessor());

            var processorPi = new SpecializedProcessor<XObject, XProcessingInstruction>();
            var processorPiSwitch = new ProcessingInstructionSwitch();
            processorPiSwitch.Add(new AssemblyInstructionProcessor());
            processorPi.Next = processorPiSwitch;

            processorRoot.Add(processorPi);

            // Processors call back into this instance through IPreprocessorContext, which is where
            // resources, symbols and namespace state live.
            processorRoot.Context = this;
            this.processorRoot = processorRoot;

            // This default lets MapNamespace keep clr-namespace values that have no assembly part
            // when the document and current assembly match.
            this.SupportsLocalClrNamespaces = true;
        }
    }
}
