/*
 * Defines the shared state and services the processors reach through Context. These cover output
 * placement, recursive processing, symbol definition and condition evaluation, resource
 * bookkeeping, namespace mapping and assembly lookup, plus the logging inherited from ILog.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal interface IPreprocessorContext : ILog
    {
        string DocumentAssembly { get; set; }

        /// <summary>
        /// IncludeKnownElementProcessor replaces this while processing an included document and
        /// restores it afterwards.
        /// </summary>
        string Assembly { get; set; }

        bool SupportsLocalClrNamespaces { get; set; }
        
        Uri RootDocumentUri { get; }

        OutputMode OutputMode { get; set; }

        /// <summary>
        /// Processors call this to place a new node under output. ChildElementProcessor afterwards
        /// checks whether the element ended up in a document.
        /// </summary>
        void Output(XObject child, XNode output);
        
        Uri ResolveUri(Uri documentAbsoluteUri, Uri documentRelativeUri);

        XDocument Resolve(Uri absoluteUri);

        void Process(XObject input, XNode output);

        void Process(IEnumerable<XObject> input, XNode output);

        void DefineSymbol(string symbol);

        void UndefineSymbol(string symbol);

        bool Evaluate(string condition);

        void AddInlineResource(XObject source, string key, string value);

        void AddFilteredAttribute(XName name);

        bool IsFilteredAttribute(XName xName);

        void AddAvailableResource(string key);

        void RequireResource(string key);

        void AddOptionalResource(string key, XElement resourceSource, XNode output);

        void AddNamespaceMapping(XNamespace fromNamespace, XNamespace toNamespace);

        /// <summary>
        /// Callers build output names from the returned Namespace plus the input's local name.
        /// </summary>
        TransformedXmlns RequireNamespace(XElement input, XElement output, XNamespace ns);

        string TransformAttributeValue(XObject input, XElement output, string value);

        void AddUriForAssembly(Uri absoluteUri, string assembly);

        string AssemblyFromUri(Uri absoluteUri);

        void AddXmlnsDefinition(string assembly, string clrNamespace, string uriNamespace);

        void AddXmlnsPrefix(string assembly, string uriNamespace, string desiredPrefix);
    }
}
