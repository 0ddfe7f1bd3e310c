/*
 * Defines the XML names the preprocessor's handlers match on and the base classes those handlers
 * share. PreprocessorNames holds the names. Processor<T> gives each handler a Context and a
 * Process method that reports whether the input was handled. KnownElementProcessor adds a Name to
 * dispatch on, plus helpers that read required attributes and log warnings or errors through the
 * Context. Each log entry is tagged with the element's BaseUri and the best line position
 * available.
 */
namespace Telerik.BuildTasks
{
    using System;
    using System.Xml;
    using System.Xml.Linq;
    using Telerik.BuildTasks.XmlLinq;

    /// <summary>
    /// Directive elements live in the compile namespace, while their plain attributes such as
    /// Source or Value are unqualified names with no namespace, so they match only attributes
    /// written without a prefix.
    /// </summary>
    internal static class PreprocessorNames
    {
        /// <summary>
        /// LINQ to XML puts prefixed xmlns:foo declarations in this namespace; a bare default xmlns
        /// attribute has no namespace and is matched by its name instead.
        /// </summary>
        public static readonly XNamespace Xmlns = "http://www.w3.org/2000/xmlns/";
        public static readonly XNamespace XNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        public static readonly XNamespace CompileNamespace = "http://schemas.telerik.com/2008/xaml/compile";

        public static readonly XName IncludeElement = CompileNamespace + "Include";
        public static readonly XName IfElement = CompileNamespace + "If";
        public static readonly XName SwitchElement = CompileNamespace + "Switch";
        public static readonly XName CaseElement = CompileNamespace + "Case";
        public static readonly XName DefaultElement = CompileNamespace + "Default";
        public static readonly XName DefineElement = CompileNamespace + "Define";
        public static readonly XName UndefineElement = CompileNamespace + "Undefine";
        public static readonly XName InlineResourceElement = CompileNamespace + "InlineResource";
        public static readonly XName NamespaceMappingElement = CompileNamespace + "NamespaceMapping";
        public static readonly XName AttributeFilterElement = CompileNamespace + "AttributeFilter";
        public static readonly XName ResourcesElement = CompileNamespace + "Resources";
        public static readonly XName AssemblyLocationElement = CompileNamespace + "AssemblyLocation";
        public static readonly XName XmlnsPrefixElement = CompileNamespace + "XmlnsPrefix";
        public static readonly XName XmlnsDefinitionElement = CompileNamespace + "XmlnsDefinition";

        public static readonly XName SourceAttribute = "Source";
        public static readonly XName ConditionAttribute = "Condition";
        public static readonly XName SymbolAttribute = "Symbol";
        public static readonly XName KeyAttribute = "Key";
        public static readonly XName ValueAttribute = "Value";
        public static readonly XName FromNamespaceAttribute = "FromNamespace";
        public static readonly XName ToNamespaceAttribute = "ToNamespace";
        public static readonly XName NameAttribute = "Name";
        public static readonly XName UriAttribute = "Uri";
        public static readonly XName AssemblyAttribute = "Assembly";
        public static readonly XName UriNamespaceAttribute = "UriNamespace";
        public static readonly XName ClrNamespaceAttribute = "ClrNamespace";
        public static readonly XName DesiredPrefixAttribute = "DesiredPrefix";

        /// <summary>
        /// Unlike ConditionAttribute, this name is qualified by the compile namespace, so it
        /// matches only a prefixed Condition; the two below are Key and Name in the XAML namespace.
        /// </summary>
        public static readonly XName CompileNamespaceConditionAttribute = CompileNamespace + "Condition";
        public static readonly XName XKeyAttribute = XNamespace + "Key";
        public static readonly XName XNameAttribute = XNamespace + "Name";
    }

    /// <summary>
    /// Base for handlers chosen by element name; ElementProcessorSwitch uses Name as its dictionary
    /// key, so one switch cannot hold two handlers with the same Name.
    /// </summary>
    internal abstract class KnownElementProcessor : Processor<XElement>
    {
        public abstract XName Name { get; }

        /// <summary>
        /// Returns null rather than an empty string when the attribute is absent, so callers can
        /// tell a missing attribute from an empty one.
        /// </summary>
        protected string ReadAttribute(XElement element, XName attributeName)
        {
            var attribute = element.Attribute(attributeName);
            if (attribute == null)
            {
                return null;
            }

            return attribute.Value;
        }

        /// <summary>
        /// Whitespace-only values count as missing: for Source="  " it logs a warning and returns
        /// false, yet still leaves the raw value in the out parameter. Callers combine several
        /// calls with &amp;= so that every missing attribute gets its own warning.
        /// </summary>
        protected bool RequireAttribute(XElement element, XName attributeName, out string attribute)
        {
            attribute = this.ReadAttribute(element, attributeName);
            var emptyOrNull = string.IsNullOrWhiteSpace(attribute);
            if (emptyOrNull)
            {
                var info = LineInfoHelper.LineInfo(element, attributeName);
                this.Context.LogWarning(string.Empty, string.Empty, string.Empty, element.BaseUri, info.LineNumber, info.LinePosition, info.LineNumber, info.LinePosition, "Element {0} has missing or empty {1} attribute.", element.Name.LocalName, attributeName.LocalName);
            }

            return !emptyOrNull;
        }

        /// <summary>
        /// message is a composite format string applied to messageArgs, so literal braces in it
        /// must be doubled; the text reads "Element Foo has misformatted Bar." followed by the
        /// formatted message.
        /// </summary>
        protected void LogAttributeWarning(XElement element, XName attributeName, string message, params object[] messageArgs)
        {
            var info = LineInfoHelper.LineInfo(element, attributeName);
            var finalMessage = new System.Text.StringBuilder().Append("Element ").Append(element.Name.LocalName).Append(" has misformatted ").Append(attributeName.LocalName).Append(". ").AppendFormat(message, messageArgs).ToString();
            this.Context.LogWarning(string.Empty, string.Empty, string.Empty, element.BaseUri, info.LineNumber, info.LinePosition, info.LineNumber, info.LinePosition, finalMessage);
        }

        protected void LogAttributeError(XElement element, XName attributeName, string message, params object[] messageArgs)
        {
            var info = LineInfoHelper.LineInfo(element, attributeName);
            var finalMessage = new System.Text.StringBuilder().Append("Element ").Append(element.Name.LocalName).Append(" has misformatted ").Append(attributeName.LocalName).Append(". ").AppendFormat(message, messageArgs).ToString();
            this.Context.LogError(string.Empty, string.Empty, string.Empty, element.BaseUri, info.LineNumber, info.LinePosition, info.LineNumber, info.LinePosition, finalMessage);
        }

        /// <summary>
        /// The text starts with "Error for Foo element." even when logged as a warning, and the
        /// position is the element's own.
        /// </summary>
        protected void LogElementWarning(XElement element, string message, params object[] messageArgs)
        {
            var info = LineInfoHelper.LineInfo(element);

            var finalMessage = new System.Text.StringBuilder().Append("Error for ").Append(element.Name.LocalName).Append(" element. ").AppendFormat(message, messageArgs).ToString();
            this.Context.LogWarning(string.Empty, string.Empty, string.Empty, element.BaseUri, info.LineNumber, info.LinePosition, info.LineNumber, info.LinePosition, finalMessage);
        }

        protected void LogElementError(XElement element, string message, params object[] messageArgs)
        {
            var info = LineInfoHelper.LineInfo(element);

            var finalMessage = new System.Text.StringBuilder().Append("Error for ").Append(element.Name.LocalName).Append(" element. ").AppendFormat(message, messageArgs).ToString();
            this.Context.LogError(string.Empty, string.Empty, string.Empty, element.BaseUri, info.LineNumber, info.LinePosition, info.LineNumber, info.LinePosition, finalMessage);
        }

        /// <summary>
        /// Supplies positions for the log calls; the shared Zero instance claims to have line info
        /// but reports 0 and 0, so the LineInfo methods never return null.
        /// </summary>
        private sealed class LineInfoHelper : IXmlLineInfo
        {
            private static readonly IXmlLineInfo Zero = new LineInfoHelper();

            public static IXmlLineInfo LineInfo(XElement element)
            {
                return ObjectLineInfo(element) ?? Zero;
            }

            public static IXmlLineInfo LineInfo(XElement element, XName attributeName)
            {
                return AttributeLineInfo(element, attributeName) ?? LineInfo(element);
            }

            /// <summary>
            /// Takes object so that a null attribute simply casts to null; objects loaded without
            /// line info also give null, letting the caller fall back.
            /// </summary>
            private static IXmlLineInfo ObjectLineInfo(object element)
            {
                var info = element as IXmlLineInfo;
                return info != null && info.HasLineInfo() ? info : null;
            }

            private static IXmlLineInfo AttributeLineInfo(XElement element, XName attribute)
            {
                return ObjectLineInfo(element.Attribute(attribute));
            }

            public bool HasLineInfo()
            {
                return true;
            }

            public int LineNumber
            {
                get { return 0; }
            }

            public int LinePosition
            {
                get { return 0; }
            }
        }
    }

    /// <summary>
    /// Base of every handler: Process gets one input node and the output node to write into, and
    /// returns true when it took care of the input, which lets ProcessorStack stop at the first
    /// taker.
    /// </summary>
    internal abstract class Processor<T> where T : XObject
    {
        private IPreprocessorContext context;

        public IPreprocessorContext Context
        {
            get
            {
                return context;
            }
            // Only a change of reference calls OnContextChanged, so assigning the same context
            // again does not re-propagate it to child handlers.
            internal set
            {
                if (this.context != value)
                {
                    var oldContext = this.context;
                    this.context = value;
                    this.OnContextChanged(oldContext, this.context);
                }
            }
        }

        protected virtual void OnContextChanged(IPreprocessorContext oldValue, IPreprocessorContext newValue)
        {
        }

        protected internal abstract bool Process(T input, XNode output);
    }
}
