/*
 * Turns a XAML source document into a preprocessed XDocument and acts as the shared context that
 * every processor calls back into. Transform loads the root document through the XmlResolver, runs
 * its nodes through the processor tree into a fresh document, and then drops any optional
 * resources that were never requested. During that run, processors use the context methods to
 * record conditional symbols, inline resources, namespace mappings, filtered attributes, xmlns
 * definitions and prefixes, and to switch the output mode. Optional resources are parked behind a
 * placeholder processing instruction and are written in place only when a later StaticResource
 * reference asks for them. Attribute values are normalized, their prefixes are remapped to output
 * namespaces, and references to inline resources are substituted with the resource text.
 */
namespace Telerik.BuildTasks
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Linq;

    using Telerik.BuildTasks.XmlLinq;

    public partial class XamlPreprocessorLinq2 : IPreprocessorContext, ILog, IXamlPreprocessor2
    {
        /// <summary>
        /// Any run of whitespace becomes a single space, so multi-line markup extension values
        /// match the patterns below.
        /// </summary>
        private static readonly Regex WhiteSpaceCollapsePattern = new Regex(@"\s+", RegexOptions.Compiled | RegexOptions.ExplicitCapture);

        /// <summary>
        /// Matches "{StaticResource key}" and "{p:StaticResource ResourceKey=key}", but not text
        /// right after a "{}" escape. ExplicitCapture makes the unnamed groups non-capturing, so
        /// the named key group is group 1, which the code reads as Groups[1]. For example,
        /// "{StaticResource Brush1}" gives "Brush1".
        /// </summary>
        private static readonly Regex StaticResourcePattern = new Regex(@"(?<!{}){\s*([a-zA-Z_][a-zA-Z_\-0-9]*:)?StaticResource\s+(ResourceKey\s*=\s*)?(?<key>[^\s}]*)\s*}", RegexOptions.Compiled | RegexOptions.ExplicitCapture);

        /// <summary>
        /// Finds "prefix:Name" tokens that start after "{", whitespace, "=" or the start of the
        /// string, and end before whitespace, "}" or the end. Group 1 is the prefix and group 2 the
        /// dotted name. In "{x:Static local:Foo.Bar}" it matches "x:Static" and "local:Foo.Bar".
        /// </summary>
        private static readonly Regex MarkupPrefixPattern = new Regex(@"(?<={|\s|^|=)\s*([A-Za-z_](?>[A-Za-z_0-9]*)):((?>[A-Za-z_][A-Za-z_0-9]*\.?)+)(?=\s|}|$)", RegexOptions.Compiled);

        /// <summary>
        /// Caps how many numbered suffixes PrintNamespaceToOutput tries ("p", "p1", "p2", ...) when
        /// a prefix name is already taken on the root.
        /// </summary>
        private const int PrefixIndexRetryCount = 100;

        /// <summary>
        /// Root of the tree built in the constructor; both Process overloads feed items into it.
        /// </summary>
        private Processor<XObject> processorRoot;

        public string DocumentAssembly { get; set; }

        public ILog Logger { get; set; }

        public XmlResolver XmlResolver { get; set; }

        public Uri DocumentUri { get; set; }

        public Uri RootUri { get; set; }

        /// <summary>
        /// Returns the evaluator's own set, so DefineSymbol and UndefineSymbol change what later
        /// conditions see.
        /// </summary>
        public ICollection<string> ConditionalSymbols { get { return this.conditionEvaluator.DefinedSymbols; } }

        public bool SupportsLocalClrNamespaces { get; set; }

        private ConditionEvaluator conditionEvaluator = new ConditionEvaluator();
        /// <summary>
        /// Keyed by resource key; a later AddInlineResource with the same key replaces the earlier
        /// one.
        /// </summary>
        private IDictionary<string, InlineResource> inlineResources = new Dictionary<string, InlineResource>();
        private IDictionary<XNamespace, XNamespace> namespaceMappings = new Dictionary<XNamespace, XNamespace>();
        private ICollection<XName> filteredAttributes = new HashSet<XName>();
        /// <summary>
        /// Keys recorded only while the output mode unsuspends resources; RequireResource treats
        /// these as already present.
        /// </summary>
        private ICollection<string> availableResources = new HashSet<string>();
        /// <summary>
        /// Optional resources that were seen but not yet required, each with the placeholder they
        /// will fill.
        /// </summary>
        private Dictionary<string, SuspendedResource> suspendedResources = new Dictionary<string, SuspendedResource>();
        /// <summary>
        /// Starts at Add; Output replaces it with Next() after each visible item it writes.
        /// </summary>
        private OutputMode outputMode = OutputMode.Add;
        /// <summary>
        /// Caches MapNamespace results per (document assembly, current assembly, namespace), so
        /// each combination is computed once.
        /// </summary>
        private Dictionary<Tuple<string, string, XNamespace>, TransformedXmlns> automappings = new Dictionary<Tuple<string, string, XNamespace>, TransformedXmlns>();
        private List<AssemblyLocation> assemblyLocations = new List<AssemblyLocation>();
        private List<XmlnsDefinition> xmlnsDefinitions = new List<XmlnsDefinition>();
        private List<XmlnsPrefix> xmlnsPrefixses = new List<XmlnsPrefix>();

        /// <summary>
        /// Each ILog member forwards to Logger when one is set and silently drops the message
        /// otherwise.
        /// </summary>
        void ILog.LogWarning(string message, params object[] messageArgs)
        {
            if (this.Logger != null)
            {
                this.Logger.LogWarning(message, messageArgs);
            }
        }
        
        void ILog.LogWarning(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs)
        {
            if (this.Logger != null)
            {
                this.Logger.LogWarning(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber, endLineNumber, endColumnNumber, message, messageArgs);
            }
        }
        
        void ILog.LogError(string message, params object[] messageArgs)
        {
            if (this.Logger != null)
            {
                this.Logger.LogError(message, messageArgs);
            }
        }

        void ILog.LogError(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs)
        {
            if (this.Logger != null)
            {
                this.Logger.LogError(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber, endLineNumber, endColumnNumber, message, messageArgs);
            }
        }

        string IPreprocessorContext.Assembly { get; set; }

        /// <summary>
        /// Stored apart from the public DocumentAssembly property; MapNamespace reads this value,
        /// not the public one.
        /// </summary>
        string IPreprocessorContext.DocumentAssembly { get; set; }

        Uri IPreprocessorContext.RootDocumentUri { get { return DocumentUri; } }

        OutputMode IPreprocessorContext.OutputMode
        {
            get
            {
                return this.outputMode;
            }
            set
            {
                this.outputMode = value;
            }
        }
        

        Uri IPreprocessorContext.ResolveUri(Uri documentAbsoluteUri, Uri documentRelativeUri)
        {
            return ResolveUri(documentAbsoluteUri, documentRelativeUri);
        }
        
        void IPreprocessorContext.Output(XObject child, XNode output)
        {
            // Attributes whose output is not vocal return here without advancing the output mode.
            if (child is XAttribute && !output.IsVocal())
            {
                // Only visible xml items affect the 'remove' feature.
                return;
            }

            // The current mode writes the item and is then swapped for whatever Next() returns, so
            // a mode set by a processor governs the next visible item.
            var context = (IPreprocessorContext)this;
            context.OutputMode.Output(child, output);
            context.OutputMode = context.OutputMode.Next();
        }
        
        void IPreprocessorContext.Process(XObject input, XNode output)
        {
            this.processorRoot.Process(input, output);
        }

        /// <summary>
        /// Items are processed in order into the same output node, so sibling order is kept.
        /// </summary>
        void IPreprocessorContext.Process(IEnumerable<XObject> input, XNode output)
        {
            foreach (var item in input)
            {
                this.processorRoot.Process(item, output);
            }
        }

        XDocument IPreprocessorContext.Resolve(Uri absoluteUri)
        {
            return this.Resolve(absoluteUri);
        }

        bool IPreprocessorContext.Evaluate(string condition)
        {
            return this.conditionEvaluator.Evaluate(condition);
        }

        void IPreprocessorContext.DefineSymbol(string symbol)
        {
            this.ConditionalSymbols.Add(symbol);
        }

        void IPreprocessorContext.UndefineSymbol(string symbol)
        {
            this.ConditionalSymbols.Remove(symbol);
        }

        /// <summary>
        /// The resource is tagged with the assembly current at definition time;
        /// TransformAttributeValue switches to it while resolving the resource's prefixes.
        /// </summary>
        void IPreprocessorContext.AddInlineResource(XObject source, string key, string value)
        {
            var context = (IPreprocessorContext)this;
            this.inlineResources[key] = new InlineResource(source, value, context.Assembly);
        }

        void IPreprocessorContext.AddNamespaceMapping(XNamespace fromNamespace, XNamespace toNamespace)
        {
            this.namespaceMappings[fromNamespace] = toNamespace;
        }

        private void PrintNamespaceToOutput(XNamespace ns, string desiredPrefix, XNode output)
        {
            // Nothing is declared for an empty namespace, for the xmlns namespace itself, or while
            // the output mode does not print xmlns.
            if (string.IsNullOrWhiteSpace(ns.NamespaceName) || ns == PreprocessorNames.Xmlns || !this.outputMode.PrintsXmlns)
            {
                return;
            }

            // A bare document has no element to host a declaration.
            if (output is XDocument)
            {
                return;
            }
            else
            {
                // For a non-element output, its parent element decides which declarations are
                // already in scope.
                var outputParent = output as XElement ?? output.Parent;
                if (outputParent == null)
                {
                    throw new InvalidOperationException("Can not print xmlns definitions on items that are not hosted in XElements.");
                }

                // If the prefix or the default namespace is the one we want, just leave this method.
                if (outputParent.GetDefaultNamespace() == ns || !string.IsNullOrWhiteSpace(outputParent.GetPrefixOfNamespace(ns)))
                {
                    return;
                }

                // A null prefix asks for a default namespace declaration, written as a plain
                // "xmlns" attribute.
                desiredPrefix = desiredPrefix ?? "xmlns";
                // Declarations always go on the output root element, not on outputParent, so they
                // are shared by the whole output.
                var outputRoot = output.Document.Root;
                var retryCount = 0;
                string suffix = null;
                while (true)
                {
                    string prefix = desiredPrefix + suffix;
                    // A plain "xmlns" attribute declares the default namespace; any other prefix
                    // is an attribute in the xmlns namespace.
                    XName xmlnsName = prefix == "xmlns" ? (XName)"xmlns" : PreprocessorNames.Xmlns + prefix;
                    var existingXmlns = outputRoot.Attribute(xmlnsName);
                    if (existingXmlns == null)
                    {
                        // No xmlns on such prefix, we're fine.

                        var xmlns = new XAttribute(xmlnsName, ns.NamespaceName);
                        outputRoot.Add(xmlns);

                        // Obscure: we now must test if the actual prefix in scope on outputParent is exactly the desired prefix. 
                        // Normally the platform would switch from oldprefix to our inserted xmlns at the same time as the processed
                        // element is integrated.
                        var actualPrefix = outputParent.GetPrefixOfNamespace(ns) ?? "xmlns";
                        // For the default namespace, the check is that outputParent's default
                        // namespace is now ns. For a named prefix, the check is that the new
                        // prefix is the one in scope.
                        if (actualPrefix == prefix && (actualPrefix != "xmlns" || outputParent.GetDefaultNamespace() == ns))
                        {
                            // Done!
                            break;
                        }

                        // Remove and try another index.
                        xmlns.Remove();
                        retryCount++;
                    }
                    else
                    {
                        retryCount++;
                        if (retryCount > PrefixIndexRetryCount)
                        {
                            throw new InvalidOperationException("Trying to find a prefix exceeded allowed retry count.");
                        }
                    }

                    // Try the same prefix, but with another index.
                    suffix = retryCount.ToString();
                }
            }
        }

        /// <summary>
        /// The result follows this precedence. An explicit namespace mapping wins. Otherwise, when
        /// both document and current assembly are known, the namespace is resolved through cached
        /// clr-namespace rules. Otherwise the namespace is returned unchanged. The explicit-mapping
        /// branch never sets DesiredPrefix.
        /// </summary>
        private TransformedXmlns MapNamespace(XNamespace ns)
        {
            var context = (IPreprocessorContext)this;
            var documentAssembly = context.DocumentAssembly;
            var assembly = context.Assembly;
            TransformedXmlns transform = default(TransformedXmlns);
            if (this.namespaceMappings.TryGetValue(ns, out transform.Namespace))
            {
                // Done!
            }
            else if (documentAssembly != null && assembly != null)
            {
                var key = new Tuple<string, string, XNamespace>(documentAssembly, assembly, ns);
                if (!this.automappings.TryGetValue(key, out transform))
                {
                    var nsName = ns.NamespaceName;
                    // A clr-namespace with no assembly part is rewritten when it comes from
                    // another assembly than the document's, or when local clr namespaces are not
                    // supported.
                    var isDifferentTypeFromRoot = documentAssembly != assembly;
                    var isClr = nsName.StartsWith("clr-namespace:");
                    var indexOfLocalAssembly = nsName.IndexOf(";assembly=");
                    var isLocalClr = indexOfLocalAssembly > 0;
                    if ((isDifferentTypeFromRoot || !this.SupportsLocalClrNamespaces) && isClr && !isLocalClr)
                    {
                        // 14 is the length of "clr-namespace:"; "clr-namespace:Foo.Bar" leaves
                        // "Foo.Bar".
                        var clrFreeNamespace = nsName.Substring(14);
                        var definition = this.xmlnsDefinitions.FirstOrDefault(p => p.Assembly == assembly && p.ClrNamespace == clrFreeNamespace);
                        if (definition != null)
                        {
                            transform.Namespace = definition.UriNamespace;
                            var prefix = this.xmlnsPrefixses.FirstOrDefault(d => d.Assembly == assembly && d.UriNamespace == definition.UriNamespace);
                            if (prefix != null)
                            {
                                transform.DesiredPrefix = prefix.DesiredPrefix;
                            }
                        }
                        else
                        {
                            // Leave mark to find the real one at runtime!
                            var markedXmlnsName = nsName + ";assembly=" + assembly;
                            transform.Namespace = markedXmlnsName;
                        }
                    }
                    else if (isClr && isLocalClr)
                    {
                        // Select the boundaries of the clr namespace.
                        var clrFreeNamespace = nsName.Substring(14, indexOfLocalAssembly - 14);
                        var nsAssembly = nsName.Substring(indexOfLocalAssembly + 10);
                        var definition = this.xmlnsDefinitions.FirstOrDefault(p => p.Assembly == nsAssembly && p.ClrNamespace == clrFreeNamespace);
                        if (definition == null)
                        {
                            transform.Namespace = ns;
                        }
                        else
                        {
                            transform.Namespace = definition.UriNamespace;
                            // The preferred prefix is looked up under the current assembly, while
                            // the definition above was matched under nsAssembly.
                            var prefix = this.xmlnsPrefixses.FirstOrDefault(d => d.Assembly == assembly && d.UriNamespace == definition.UriNamespace);
                            if (prefix != null)
                            {
                                transform.DesiredPrefix = prefix.DesiredPrefix;
                            }
                        }
                    }
                    else
                    {
                        transform.Namespace = ns;
                    }

                    // Add cannot collide here, because this branch runs only when TryGetValue
                    // missed the key.
                    this.automappings.Add(key, transform);
                }
            }
            else
            {
                transform.Namespace = ns;
            }

            return transform;
        }

        /// <summary>
        /// Maps the input namespace, then looks for a prefix already in scope on output. If none is
        /// found and output's default namespace differs from the input namespace, a declaration is
        /// printed, using the mapped preferred prefix or else the input's own prefix, and the
        /// prefix is read again. The returned DesiredPrefix is the prefix actually in scope; it is
        /// null or empty when the namespace is the default one.
        /// </summary>
        TransformedXmlns IPreprocessorContext.RequireNamespace(XElement input, XElement output, XNamespace inputNamepsace)
        {
            var context = (IPreprocessorContext)this;
            var transform = MapNamespace(inputNamepsace);
            XNamespace ns = transform.Namespace;
            string prefix = null;
            if (output != null)
            {
                prefix = output.GetPrefixOfNamespace(ns);
                if (string.IsNullOrWhiteSpace(prefix) && output.GetDefaultNamespace() != inputNamepsace)
                {
                    PrintNamespaceToOutput(ns, transform.DesiredPrefix ?? input.GetPrefixOfNamespace(inputNamepsace), output);
                    prefix = output.GetPrefixOfNamespace(ns);
                }
            }

            return new TransformedXmlns { DesiredPrefix = prefix, Namespace = ns };
        }
        
        void IPreprocessorContext.AddFilteredAttribute(XName name)
        {
            this.filteredAttributes.Add(name);
        }

        bool IPreprocessorContext.IsFilteredAttribute(XName xName)
        {
            return this.filteredAttributes.Contains(xName);
        }

        /// <summary>
        /// In modes that do not unsuspend resources, keys are not recorded, so later references do
        /// not count them as present.
        /// </summary>
        void IPreprocessorContext.AddAvailableResource(string key)
        {
            // Only use available resources while adding elements.
            if (this.outputMode.UnsuspendsResources)
            {
                this.availableResources.Add(key);
            }
        }

        /// <summary>
        /// A reference to a key that is neither available nor parked does nothing. For a parked
        /// key, its saved input is processed in Replace mode against its placeholder, under the
        /// assembly it was parked with.
        /// </summary>
        void IPreprocessorContext.RequireResource(string key)
        {
            // NOOP for resources which were already available.
            if (availableResources.Contains(key))
            {
                return;
            }

            // NOOP for optional resources when in remove mode.
            if (!this.outputMode.UnsuspendsResources)
            {
                return;
            }

            // Install suspended resource for optional resources:
            var context = (IPreprocessorContext)this;
            var oldOutputMode = context.OutputMode;
            var oldAssembly = context.Assembly;
            try
            {
                SuspendedResource r;
                if (this.suspendedResources.TryGetValue(key, out r))
                {
                    context.OutputMode = OutputMode.Replace;
                    context.Assembly = r.Assembly;
                    // Processing the parked input can require further parked resources, which are
                    // pulled in recursively the same way.
                    context.Process(r.Input, r.Placeholder);

                    // Only once, then this becomes available.
                    this.suspendedResources.Remove(key);
                }
            }
            finally
            {
                // Restoring here keeps the caller's mode and assembly intact even when processing
                // throws.
                context.OutputMode = oldOutputMode;
                context.Assembly = oldAssembly;
            }
        }

        void IPreprocessorContext.AddOptionalResource(string key, XElement input, XNode output)
        {
            // The first definition of a key wins; later optional definitions of the same key are
            // ignored.
            if (this.availableResources.Contains(key) || this.suspendedResources.ContainsKey(key))
            {
                return;
            }

            var context = (IPreprocessorContext)this;

            // Can not suspend while not processing inside.
            var outputXmlns = output as XContainer;
            // A placeholder needs a container to be added to, so outputs such as text nodes cannot
            // park a resource.
            if (outputXmlns == null)
            {
                return;
            }

            // The placeholder marks the position the resource will occupy. If the resource is
            // never required, Transform removes the placeholder.
            var placeholder = new XProcessingInstruction("OptionalResource", key);
            outputXmlns.Add(placeholder);

            // Remember where to pull out the resource from!
            // The placeholder is used, so we known where to integrate this resource on demand.
            var r = new SuspendedResource
            {
                Input = input,
                Placeholder = placeholder,
                Assembly = context.Assembly
            };
            this.suspendedResources[key] = r;
        }

        /// <summary>
        /// Order matters here. Whitespace is collapsed first, then prefixes are remapped, then
        /// StaticResource references to inline resources are replaced with the resource's own text,
        /// after its prefixes are resolved against the element that defined it. Regex.Replace does
        /// not rescan inserted text, so StaticResource references inside an inline resource are not
        /// substituted. On the resource's first use they are only passed to RequireResource.
        /// </summary>
        string IPreprocessorContext.TransformAttributeValue(XObject input, XElement output, string value)
        {
            var context = (IPreprocessorContext)this;

            // Normalize whitespace first.
            value = WhiteSpaceCollapsePattern.Replace(value, " ").Trim();

            // First switch xmlns, then replace resources, that way we don't need to look for xmlns definitions in outer markup extensions first.
            value = this.ResolveNamespacesAndPrefixes(input, output, value);

            value = StaticResourcePattern.Replace(
                value,
                s =>
                {
                    var key = s.Groups[1].Value;
                    InlineResource insert;
                    if (this.inlineResources.TryGetValue(key, out insert))
                    {
                        var oldAssembly = context.Assembly;
                        try
                        {
                            context.Assembly = insert.Assembly;

                            // Keep track of any static resource requirements of this resource.	    
                            if (insert.SuspendedResources)
                            {
                                var staticresourceMatches = StaticResourcePattern.Matches(insert.Value);
                                for (var i = 0; i < staticresourceMatches.Count; i++)
                                {
                                    var resourceReference = staticresourceMatches[i];
                                    var referencedKey = resourceReference.Groups[1].Value;
                                    context.RequireResource(referencedKey);
                                }

                                // Next time no suspended resources are used.
                                insert.SuspendedResources = false;
                            }

                            var newValue = insert.Value;
                            newValue = this.ResolveNamespacesAndPrefixes(insert.Source, output, newValue);

                            // Return resolved and processed resource.
                            return newValue;
                        }
                        finally
                        {
                            context.Assembly = oldAssembly;
                        }
                    }
                    else
                    {
                        // Keep track of unresolved resource usage, this may be an optional resource in lookless theme.
                        context.RequireResource(key);

                        // Leave unprocessed resource in result.
                        return s.Value;
                    }
                });

            return value;
        }

        /// <summary>
        /// Rewrites each "prefix:Name" token to use the prefix that the output has in scope for the
        /// same namespace. For example, if "local" maps to a namespace that the output declares as
        /// "local1", then "local:Foo" becomes "local1:Foo". If the namespace is the output's
        /// default, the result is just "Foo". Prefixes are looked up on the input element itself,
        /// or on the parent element of a non-element input such as an attribute.
        /// </summary>
        private string ResolveNamespacesAndPrefixes(XObject input, XElement output, string value)
        {
            var context = (IPreprocessorContext)this;
            var parentInputElement = input as XElement ?? input.Parent;
            value = MarkupPrefixPattern.Replace(
                value,
                s =>
                {
                    var prefix = s.Groups[1].Value;
                    var oldNs = parentInputElement.GetNamespaceOfPrefix(prefix);
                    // An unknown prefix is logged, with position when the source was loaded with
                    // line info, and then thrown as a LoggedException.
                    if (oldNs == null)
                    {
                        var info = input as IXmlLineInfo;
                        var message = string.Format("Missing xmlns declaration for prefix '{0}'.", prefix);
                        if (info.HasLineInfo())
                        {
                            var messageWithLine = string.Format("{0} Line {1}, position {2}.", message, info.LineNumber, info.LinePosition);
                            context.LogError(string.Empty, string.Empty, string.Empty, input.BaseUri, info.LineNumber, info.LinePosition, info.LineNumber, info.LinePosition, messageWithLine);
                            var exception = new XmlException(message, null, info.LineNumber, info.LinePosition);
                            throw new LoggedException(exception);
                        }
                        else
                        {
                            context.LogError(message);
                            var exception = new XmlException(message);
                            throw new LoggedException(exception);
                        }
                    }

                    var transform = context.RequireNamespace(parentInputElement, output, oldNs);
                    return (string.IsNullOrWhiteSpace(transform.DesiredPrefix) ? string.Empty : transform.DesiredPrefix + ":") + s.Groups[2].Value;
                });
            return value;
        }
        
        void IPreprocessorContext.AddUriForAssembly(Uri absoluteUri, string assembly)
        {
            this.assemblyLocations.Add(new AssemblyLocation { Uri = absoluteUri, Assembly = assembly });
        }

        string IPreprocessorContext.AssemblyFromUri(Uri absoluteUri)
        {
            // Returns the first registered location whose URI is a base of the given URI, in
            // registration order, or null when none is.
            var file = this.assemblyLocations.FirstOrDefault(a => a.Uri.IsBaseOf(absoluteUri));
            return file == null ? null : file.Assembly;
        }

        void IPreprocessorContext.AddXmlnsDefinition(string assembly, string clrNamespace, string uriNamespace)
        {
            // Definitions are appended without deduplication; MapNamespace uses the first match.
            this.xmlnsDefinitions.Add(new XmlnsDefinition { Assembly = assembly, ClrNamespace = clrNamespace, UriNamespace = uriNamespace });
        }

        void IPreprocessorContext.AddXmlnsPrefix(string assembly, string uriNamespace, string desiredPrefix)
        {
            this.xmlnsPrefixses.Add(new XmlnsPrefix { Assembly = assembly, UriNamespace = uriNamespace, DesiredPrefix = desiredPrefix });
        }

        /// <summary>
        /// Definition of an inline resource. SuspendedResources starts true and is cleared on the
        /// first use, after the StaticResource references inside Value have been required.
        /// </summary>
        private class InlineResource
        {
            public string Value;
            public XObject Source;
            public bool SuspendedResources;
            public string Assembly;

            public InlineResource(XObject source, string value, string assembly)
            {
                this.Source = source;
                this.Value = value;
                this.SuspendedResources = true;
                this.Assembly = assembly;
            }
        }

        private class AssemblyLocation
        {
            public Uri Uri;
            public string Assembly;
        }

        private class XmlnsDefinition
        {
            public string Assembly { get; set; }

            public string ClrNamespace { get; set; }

            public string UriNamespace { get; set; }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "XmlnsDefinition {0}, {1} -> {2}", this.Assembly, this.ClrNamespace, this.UriNamespace);
            }
        }

        private class XmlnsPrefix
        {
            public string Assembly { get; set; }

            public string UriNamespace { get; set; }

            public string DesiredPrefix { get; set; }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "XmlnsPrefix {0}, {1} -> {2}", this.Assembly, this.UriNamespace, this.DesiredPrefix);
            }
        }

        /// <summary>
        /// Loads the root document from RootUri combined with DocumentUri. Any load failure is
        /// logged and rethrown wrapped in LoggedException. The loaded nodes are then processed into
        /// a new document, and the placeholders of optional resources that were never required are
        /// removed. Fields such as symbols, resources and mappings are not reset here, so repeated
        /// calls see state from earlier runs.
        /// </summary>
        public XDocument Transform()
        {
            var context = (IPreprocessorContext)this;

            XDocument xdocument = null;
            try
            {
                var rootUri = context.ResolveUri(this.RootUri, DocumentUri);
                xdocument = context.Resolve(rootUri);
            }
            catch (XmlException ex)
            {
                ((ILog)this).LogError(
                    string.Empty, 
                    string.Empty, 
                    string.Empty, 
                    ex.SourceUri, 
                    ex.LineNumber, 
                    ex.LinePosition, 
                    ex.LineNumber, 
                    ex.LinePosition, 
                    "Include of {0} caused XmlException: {1}", 
                    ex.SourceUri, 
                    ex.Message);

                throw new LoggedException(ex);
            }
            catch (FileNotFoundException ex)
            {
                ((ILog)this).LogError("Error occured while including source '{0}': {1}", ex.FileName, ex.Message);
                throw new LoggedException(ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                ((ILog)this).LogError("Error occured while including: {0}", ex.Message);
                throw new LoggedException(ex);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                ((ILog)this).LogError("Error occured while including source '{0}': {1}", new Uri(this.RootUri, DocumentUri), message);
                throw new LoggedException(ex);
            }

            // This resets the xmlns and removes unneeded prefixes in the output,
            // and can be used to replace the result so it can be pretty printed without xmlns cruft.
            var output = new XDocument();
            context.Process(xdocument.Nodes(), output);

            // Remove any unprocessed resources.
            foreach (var item in this.suspendedResources)
            {
                item.Value.Placeholder.Remove();
            }

            return output;
        }

        /// <summary>
        /// Each call runs a full Transform.
        /// </summary>
        public void WriteTo(XmlWriter writer)
        {
            var result = Transform();
            result.WriteTo(writer);
        }

        public override string ToString()
        {
            var result = this.Transform();
            return result.ToString();
        }

        /// <summary>
        /// The XmlTextReader takes its base URI from the local path. Its resolver is set to null,
        /// so external references in the loaded file are not fetched. Line info and base URI are
        /// kept so that errors can report file and position.
        /// </summary>
        private XDocument Resolve(Uri absoluteUri)
        {
            using (Stream stream = XmlResolver.GetEntity(absoluteUri, string.Empty, typeof(Stream)) as Stream)
            {
                var xmlReader = new XmlTextReader(absoluteUri.LocalPath, stream);
                xmlReader.XmlResolver = null;
                return XDocument.Load(xmlReader, LoadOptions.SetLineInfo | LoadOptions.SetBaseUri);
            }
        }

        private Uri ResolveUri(Uri documentAbsoluteUri, Uri documentRelativeUri)
        {
            if (documentRelativeUri.IsAbsoluteUri)
            {
                return documentRelativeUri;
            }
            else if (documentRelativeUri.OriginalString.StartsWith("\\"))
            {
                var realPath = documentRelativeUri.OriginalString.Substring(1);
                var pathRelativeToRoot = new Uri(realPath, UriKind.Relative);
                return new Uri(this.RootUri, pathRelativeToRoot);
            }
            else
            {
                return new Uri(documentAbsoluteUri, documentRelativeUri);
            }
        }

        /// <summary>
        /// Lazily yields the evaluator's mismatched symbols that are neither defined nor in the
        /// given list; the filtering happens as the caller enumerates.
        /// </summary>
        public IEnumerable<string> GetMismatchedConditionValues(List<string> preprocessedLiterals)
        {
            foreach (var item in this.conditionEvaluator.MismatchedSymbols)
            {
                if (!this.ConditionalSymbols.Contains(item) && !preprocessedLiterals.Contains(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Stored by value in the dictionary; RequireResource copies it out with TryGetValue before
        /// using it.
        /// </summary>
        private struct SuspendedResource
        {
            public XObject Input;
            public XNode Placeholder;
            public string Assembly;
        }
    }
}
