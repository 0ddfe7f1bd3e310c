/*
 * Converts an HTML stream into a RadDocument by walking the parsed DOM once, depth first, starting
 * at the body element. Before the walk, CSS rule sets from style elements are registered with the
 * StyleEvaluator and turned into document style definitions. During the walk every node pushes its
 * styles onto that evaluator and pops them afterwards, so property lookups see the styles in force
 * for the current node. ProcessNode sends each node to content, list, paragraph, code block, table
 * or generic handling, and these add blocks to the container of the top importer state. The state
 * flags IsAfterParagraph and IsAfterBlock, the list stack and shouldAddToList decide when a new
 * paragraph, a line break or list membership is created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;
using Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Xaml;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;
using Unit = Telerik.Windows.Documents.FormatProviders.Html.CSS.Unit;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import
{
    /// <summary>
    /// Keeps per-import state in fields, so one instance runs one Import at a time. Import
    /// recreates the document, state stack and list stack on every call, but the StyleEvaluator is
    /// built once in the constructor and is not recreated by Import.
    /// </summary>
    public class HtmlDocumentImporter
    {
        /// <summary>
        /// Splits a CSS font-family list such as "Foo, Verdana" into candidate names that
        /// GetRegisteredFontFamily tries in order.
        /// </summary>
        private const char FontFamilySeparator = ',';

        /// <summary>
        /// An img src starting with this prefix is decoded by LoadImageFromBase64String and never
        /// goes through the load-image event. StartsWith is case-sensitive here, so the prefix must
        /// appear in lower case.
        /// </summary>
        private static readonly string INLINE_IMAGE_PREFIX = "data:image/";
        /// <summary>
        /// ProcessNode returns at once for these node types, before any style push, so processing
        /// instructions add nothing and leave the evaluator's stack untouched.
        /// </summary>
        private static readonly NodeType[] NodeTypesToSkip = new NodeType[] { NodeType.PROCESSING_INSTRUCTION_NODE };
        /// <summary>
        /// Runs parallel to CssRelativeFontSizes. FillSpanProperties maps the keyword at index i to
        /// the size at the same index, so "x-large" at index 5 becomes 30.
        /// </summary>
        private static readonly double[] AbsoluteFontSizes = new double[] { 10.0, 13.0, 16.0, 18.0, 24.0, 30.0, 36.0 };
        /// <summary>
        /// Also indexed by GetCssRelativeFontSize to turn font tag sizes into keywords. Both arrays
        /// must keep the same length and order, or keywords and sizes fall out of step.
        /// </summary>
        private static readonly string[] CssRelativeFontSizes =
            new[] { "xx-small", "x-small", "small", "medium", "large", "x-large", "xx-large" };
        /// <summary>
        /// Base index into CssRelativeFontSizes for signed font tag sizes. A size of "+1" gives
        /// index 3 ("medium"), which FillSpanProperties then maps to 18.
        /// </summary>
        private static readonly int FontTagDefaultSize = 2;

        private HtmlImportSettings importSettings;
        private RadDocument document;
        private StyleEvaluator styleEvaluator;
        /// <summary>
        /// ProcessListNode sets this just before each list child is processed. The next paragraph
        /// made by CreateParagraphFromNode joins the list on top of listStack at listLevel, and the
        /// flag is then cleared, so only the first paragraph of an item becomes a list paragraph.
        /// While it is set, FillParagraphProperties also fills the list symbol's span properties.
        /// </summary>
        private bool shouldAddToList;
        /// <summary>
        /// Each entry pairs a DocumentList with one flag per level, marking the levels a nested
        /// list has already defined. ProcessListNode pushes an entry for an outermost list, or when
        /// a nested list needs a style for a level that is already in use.
        /// </summary>
        private Stack<Tuple<DocumentList, bool[]>> listStack;
        /// <summary>
        /// Zero-based nesting depth of the list being processed. It goes up for each nested list
        /// and down on exit, so it sits at -1 after an outermost list closes, until the next
        /// outermost list sets it back to 0.
        /// </summary>
        private int listLevel;
        /// <summary>
        /// The top frame holds the container that receives blocks and the paragraph and block
        /// flags. Import seeds it with the section, and table cells push a frame whose container is
        /// the cell.
        /// </summary>
        private Stack<HtmlDocumentImporterState> stateStack;
        /// <summary>
        /// SetParagraphStyleFromNode tests node names with this pattern when UseHtmlHeadingStyles
        /// is on. The pattern has no anchors, so it matches any name that contains h1 through h6.
        /// </summary>
        private System.Text.RegularExpressions.Regex regex = new Regex("h[1-6]");

        /// <summary>
        /// Maps element names, plus "#text" for text nodes, to flag combinations that the NodeIs
        /// helpers test with a bitwise AND. One name can carry several roles: "li" is both
        /// Paragraph and ListItem, and "a" is both Span and Annotation. Lookup uses the default
        /// comparer, so it is case-sensitive.
        /// </summary>
        static Dictionary<string, DocumentNodeType> nodeTypes = new Dictionary<string, DocumentNodeType>() { 
            { "body", DocumentNodeType.CanContainText }, 
            { "p", DocumentNodeType.Paragraph }, 
            { "#text", DocumentNodeType.Span }, 
            { "span", DocumentNodeType.Span }, 
            { "b", DocumentNodeType.Span }, 
            { "strong", DocumentNodeType.Span }, 
            { "i", DocumentNodeType.Span }, 
            { "em", DocumentNodeType.Span }, 
            { "u", DocumentNodeType.Span }, 
            { "s", DocumentNodeType.Span }, 
            { "strike", DocumentNodeType.Span }, 
            { "a", DocumentNodeType.Span | DocumentNodeType.Annotation }, 
            { "h1", DocumentNodeType.Paragraph }, 
            { "h2", DocumentNodeType.Paragraph }, 
            { "h3", DocumentNodeType.Paragraph }, 
            { "h4", DocumentNodeType.Paragraph }, 
            { "h5", DocumentNodeType.Paragraph }, 
            { "h6", DocumentNodeType.Paragraph }, 
            { "br", DocumentNodeType.LineBreak }, 
            { "img", DocumentNodeType.Image }, 
            { "ul",  DocumentNodeType.Paragraph | DocumentNodeType.UnorderedList }, 
            { "ol",  DocumentNodeType.Paragraph | DocumentNodeType.OrderedList }, 
            { "li", DocumentNodeType.Paragraph | DocumentNodeType.ListItem }, 
            { "div", DocumentNodeType.CanContainText | DocumentNodeType.BlockElement }, 
            { "font", DocumentNodeType.Span }, 
            { "sub", DocumentNodeType.Span }, 
            { "sup", DocumentNodeType.Span }, 
            { "table", DocumentNodeType.Table }, 
            { "tr", DocumentNodeType.TableRow }, 
            { "th", DocumentNodeType.CanContainText | DocumentNodeType.TableCell },
            { "td", DocumentNodeType.CanContainText | DocumentNodeType.TableCell },
            { "pre", DocumentNodeType.CanContainText }, 
            { "blockquote", DocumentNodeType.CanContainText | DocumentNodeType.BlockElement }, 
            { "code", DocumentNodeType.CanContainText }, 
        };

        /// <summary>
        /// Keeps the settings for later events and the heading and font options. Reading
        /// UseDefaultStylesheetForFontProperties here means the settings object must not be null.
        /// </summary>
        public HtmlDocumentImporter(HtmlImportSettings importSettings)
        {
            this.importSettings = importSettings;
            this.styleEvaluator = new StyleEvaluator(importSettings.UseDefaultStylesheetForFontProperties);
        }   
        
        /// <summary>
        /// Peek throws InvalidOperationException on an empty stack, so this is usable only during
        /// Import, after the initial frame has been pushed.
        /// </summary>
        internal HtmlDocumentImporterState CurrentState
        {
            get
            {
                return this.stateStack.Peek();
            }
        }

        /// <summary>
        /// The last block of the current container; paragraph code checks whether it is a Paragraph
        /// before appending inlines to it.
        /// </summary>
        private Block CurrentBlock
        {
            get
            {
                return this.CurrentState.Container.Blocks.Last;
            }
        }

        internal StyleEvaluator StyleEvaluator
        {
            get
            {
                return this.styleEvaluator;
            }
        }

        /// <summary>
        /// The new frame is constructed from the current top, so a child scope starts from its
        /// parent's container and flags. PopState drops whatever the child scope changed, and
        /// callers copy back any flags they want to keep.
        /// </summary>
        internal void PushState()
        {
            this.stateStack.Push(new HtmlDocumentImporterState(this.stateStack.Peek()));
        }

        internal void PopState()
        {
            this.stateStack.Pop();
        }

        #region node types
        /// <summary>
        /// A null name gives Unknown, and a name that is not in nodeTypes gives Container. Unlisted
        /// elements such as "section" are therefore handled as containers whose children are
        /// walked.
        /// </summary>
        private static DocumentNodeType GetNodeType(INode node)
        {
            if (node.NodeName == null)
            {
                return DocumentNodeType.Unknown;
            }

            DocumentNodeType nodeType;
            if (nodeTypes.TryGetValue(node.NodeName, out nodeType))
            {
                return nodeType;
            }

            return DocumentNodeType.Container;
        }

        /// <summary>
        /// True when the type carries Span, Paragraph or CanContainText. ProcessContentNode calls
        /// this on a text node's parent to decide whether the text becomes a Span.
        /// </summary>
        internal static bool NodeCanContainText(INode node)
        {
            DocumentNodeType nodeType = GetNodeType(node);
            return (nodeType & DocumentNodeType.Span) == DocumentNodeType.Span ||
                   (nodeType & DocumentNodeType.Paragraph) == DocumentNodeType.Paragraph ||
                   (nodeType & DocumentNodeType.CanContainText) == DocumentNodeType.CanContainText;
        }

        private static bool NodeIsImage(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.Image) == DocumentNodeType.Image;
        }

        private static bool NodeIsContainer(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.Container) == DocumentNodeType.Container;
        }

        internal static bool NodeIsSpanNode(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.Span) == DocumentNodeType.Span;
        }

        private static bool NodeIsAnnotation(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.Annotation) == DocumentNodeType.Annotation;
        }

        private static bool NodeIsLineBreak(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.LineBreak) == DocumentNodeType.LineBreak;
        }

        internal static bool NodeIsParagraph(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.Paragraph) == DocumentNodeType.Paragraph;
        }

        /// <summary>
        /// A leaf that is not a Container: text nodes, br, img and childless mapped elements all
        /// qualify. A childless unmapped element does not, so ProcessNode sends it to generic
        /// handling instead.
        /// </summary>
        internal static bool NodeIsContentNode(INode node)
        {
            return node.ChildNodes.Length == 0 && !NodeIsContainer(node);
        }

        internal static bool NodeIsCodeSnippet(INode node)
        {
            return NodeHasClass(node, RadDocumentDefaultStyles.CodeBlockStyleName);
        }

        /// <summary>
        /// Needs both the class and a block element type, which in nodeTypes means div or
        /// blockquote.
        /// </summary>
        internal static bool NodeIsRadEditorCodeSnippet(INode node)
        {
            return NodeHasClass(node, "reCodeBlock") && NodeIsBlockElement(node);
        }

        /// <summary>
        /// The check is a substring test on the whole class attribute, so it also matches when the
        /// name is one of several classes or part of a longer class name.
        /// </summary>
        internal static bool NodeHasClass(INode node, string className)
        {
            string classValue = node.GetAttributeValue("class");
            if (!string.IsNullOrEmpty(classValue) && classValue.Contains(className))
            {
                return true;
            }

            return false;
        }

        private static bool NodeIsList(INode node)
        {
            bool isList = NodeIsOrderedList(node) || NodeIsUnorderedList(node);
            return isList;
        }

        private static bool NodeIsOrderedList(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.OrderedList) == DocumentNodeType.OrderedList;
        }

        private static bool NodeIsUnorderedList(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.UnorderedList) == DocumentNodeType.UnorderedList;
        }

        private static bool NodeIsListItem(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.ListItem) == DocumentNodeType.ListItem;
        }

        internal static bool NodeIsBlockElement(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.BlockElement) == DocumentNodeType.BlockElement;
        }

        internal static bool NodeIsTable(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.Table) == DocumentNodeType.Table;
        }

        internal static bool NodeIsTableRow(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.TableRow) == DocumentNodeType.TableRow;
        }

        internal static bool NodeIsTableCell(INode node)
        {
            return (GetNodeType(node) & DocumentNodeType.TableCell) == DocumentNodeType.TableCell;
        }

        /// <summary>
        /// Appends to the top frame's container, which is the section or, inside ProcessTableCell,
        /// the current cell.
        /// </summary>
        internal void AddBlock(Block newBlock)
        {
            this.CurrentState.Container.Blocks.Add(newBlock);
        }
        #endregion
        
        #region extract style definitions from css
        /// <summary>
        /// Sorts every registered selector into default selectors (p, table, span, body) and
        /// single-part class selectors grouped by class name. It then builds one default style plus
        /// a StyleSet per class, registers each selector with its style on the evaluator, and adds
        /// the styles to the repository, all inside one Begin/EndStylesUpdate bracket.
        /// </summary>
        private void ExtractStyleDefinitionsFromCss()
        {
            Dictionary<string, List<SlectorDecalrations>> styleDeclarations = new Dictionary<string, List<SlectorDecalrations>>();
            List<SlectorDecalrations> defaultStyleDeclarations = new List<SlectorDecalrations>();

            foreach (var ruleSet in this.styleEvaluator.RuleSets)
            {
                foreach (var selector in ruleSet.Selectors)
                {
                    // The default test runs first, so a selector that passes it is never also
                    // grouped under a class.
                    if (this.IsDefaultStyleSelecotr(selector))
                    {
                        defaultStyleDeclarations.Add(new SlectorDecalrations(selector, ruleSet.Declarations));                        
                    }                    
                    else if (this.ShouldCreateStyleForSelector(selector))
                    {
                        // Selectors for the same class from different rule sets share one list, so
                        // ".note" declared in two rule sets yields a single style built from both.
                        string className = selector.SelectorParts[0].Class;
                        if (!styleDeclarations.ContainsKey(className))
                        {
                            styleDeclarations[className] = new List<SlectorDecalrations>();
                        }

                        styleDeclarations[className].Add(new SlectorDecalrations(selector, ruleSet.Declarations)); 
                    }                    
                }
            }

            // Every repository addition below happens between BeginStylesUpdate and
            // EndStylesUpdate, so the document sees the new styles as one batch.
            this.document.BeginStylesUpdate();

            StyleDefinition defaultStyle;
            if (this.FillDefaultStyle(defaultStyleDeclarations, out defaultStyle))
            {
                StyleSet styleSet = new StyleSet() { DefaultStyle = defaultStyle };
                // Each default selector is registered under the default style's name with the same
                // StyleSet, so all of them point at the single default style.
                foreach (var selector in defaultStyleDeclarations.Select(t => t.Selector))
                {
                    this.styleEvaluator.RegisterStyleDefinition(defaultStyle.Name, selector, styleSet);
                }

                this.document.StyleRepository.Add(defaultStyle);
            }
            
            foreach (var item in styleDeclarations)
            {
                // Declarations from all selectors of the class are flattened, in selector order,
                // into one array.
                Declaration[] decalrations = item.Value.SelectMany(i => i.Decalrations).ToArray();
	            StyleSet styleSet;
	            // When FillStyleFromDeclarations returns false, nothing is registered for the
	            // class and no style is added.
	            if (this.FillStyleFromDeclarations(item.Key, decalrations, out styleSet))
	            {
	                foreach (var selector in item.Value.Select(t => t.Selector))
	                {
	                    this.styleEvaluator.RegisterStyleDefinition(item.Key, selector, styleSet);
	                }

	                foreach (var style in styleSet.Styles)
                    {
	                    this.document.StyleRepository.Add(style);                        
                    }
	            }
            }

            this.document.EndStylesUpdate();
        }

        /// <summary>
        /// Returns false with a null style when there are no default selectors. Otherwise it builds
        /// the document default style from body, span and p declarations, so it only fails on empty
        /// input.
        /// </summary>
        private bool FillDefaultStyle(List<SlectorDecalrations> defaultClassSelectors, out StyleDefinition defaultStyle)
        {
            if (defaultClassSelectors.Count == 0)
            {
                defaultStyle = null;
                return false;
            }

            // Only p, span and body declarations are read here. Table selectors count as default
            // selectors and get registered, but they add no properties to this style.
            CssDeclarationCollection bodyDeclarations = this.GetDecalrationsForElement(defaultClassSelectors, "body");
            CssDeclarationCollection spanDeclarations = this.GetDecalrationsForElement(defaultClassSelectors, "span");
            CssDeclarationCollection paragaphDeclarations = this.GetDecalrationsForElement(defaultClassSelectors, "p");

            // Span properties come from span declarations first and fall back to body. For
            // example, body{font-size:12pt} with span{color:red} gives red text at the body's
            // size.
            bool EvaluateForSpan(string propName, bool isPropertyInheriting, out PropertyEvaluationResult result, IEnumerable<string> disregarderdDefaultStyleBagProperties)
            {
                if (!this.styleEvaluator.EvaluatePropertyValue(spanDeclarations, propName, out result))
                {                   
                    return this.styleEvaluator.EvaluatePropertyValue(bodyDeclarations, propName, out result);
                }
                return true;
            }

            // Paragraph properties use the same fallback: p declarations first, then body.
            bool EvaluateForParagraph(string propName, bool isPropertyInheriting, out PropertyEvaluationResult result, IEnumerable<string> disregarderdDefaultStyleBagProperties)
            {
                if (!this.styleEvaluator.EvaluatePropertyValue(paragaphDeclarations, propName, out result))
                {
                    return this.styleEvaluator.EvaluatePropertyValue(bodyDeclarations, propName, out result);
                }
                return true;
            }
            
            // The style takes the document's default style name and is marked as not custom, so it
            // takes the place of the built-in default.
            defaultStyle = new StyleDefinition(RadDocumentDefaultStyles.DefaultDocumentStyleName, StyleType.Default);
            defaultStyle.IsCustom = false;
            this.FillSpanProperties(defaultStyle.SpanProperties, EvaluateForSpan);
            this.FillParagraphProperties(defaultStyle.ParagraphProperties, EvaluateForParagraph);

            return true;
        }

        /// <summary>
        /// Gathers declarations only from single-part selectors whose element name equals the tag,
        /// e.g. "p" but not "div p".
        /// </summary>
        private CssDeclarationCollection GetDecalrationsForElement(List<SlectorDecalrations> defaultClassSelectors, string tag)
        {
            List<Declaration> decalrations = defaultClassSelectors
                .Where(s => s.Selector.SelectorParts.Count == 1 && s.Selector.SelectorParts[0].ElementName == tag)
                .SelectMany(s => s.Decalrations)
                .ToList();

            return new CssDeclarationCollection(decalrations);
        }

        /// <summary>
        /// A single-part selector with a non-empty class, such as ".note" or "p.note". Selectors
        /// with several parts never produce styles.
        /// </summary>
        private bool ShouldCreateStyleForSelector(Selector selector)
        {
            return selector.SelectorParts.Count == 1 && !string.IsNullOrEmpty(selector.SelectorParts[0].Class);
        }

        /// <summary>
        /// A single-part selector with no Child part whose element is p, table, span or body.
        /// </summary>
        private bool IsDefaultStyleSelecotr(Selector selector)
        {
            return selector.SelectorParts.Count == 1 && selector.SelectorParts[0].Child == null && (
                   selector.SelectorParts[0].ElementName == "p" ||
                   selector.SelectorParts[0].ElementName == "table" ||
                   selector.SelectorParts[0].ElementName == "span" ||
                   selector.SelectorParts[0].ElementName == "body");
        }

        /// <summary>
        /// Returns false when no style should be made. With a METADATA_CSS_STYLE_TYPE declaration,
        /// it builds one style of that type; without one, it builds a Character style and a
        /// Paragraph style named from the class plus the import suffixes.
        /// </summary>
        private bool FillStyleFromDeclarations(string className, IEnumerable<Declaration> declarations, out StyleSet styleSet)
        {
            styleSet = new StyleSet();
            CssDeclarationCollection cssDecalrations = new CssDeclarationCollection(declarations);
            bool EvaluateForStyle(string propName, bool isPropertyInheriting, out PropertyEvaluationResult result, IEnumerable<string> disregarderdDefaultProperties)
            {
                return this.styleEvaluator.EvaluatePropertyValue(cssDecalrations, propName, out result);
            }

            StyleClassPropertyDeclarationBase declaration;
            // The metadata branch sets type, name, based-on and linked names from the
            // declarations, so a style keeps its own identity on import.
            if (cssDecalrations.Properties.TryGetValue(HtmlFormatProvider.METADATA_CSS_STYLE_TYPE, out declaration))
            {                
                StyleDefinition styleDefinition = new StyleDefinition();
                string sdType = this.GetStringValueFromDeclaration(declaration);
                // A type marked as local creates no style; returning false stops the class from
                // being registered at all.
                if (sdType == HtmlFormatProvider.METADATA_CSS_STYLE_TYPE_LOCAL)
                {
                    return false;
                }

                StyleType styleType = default(StyleType);
                // The type name is parsed without regard to case. A name that fails to parse skips
                // the class.
                if (Utils.TelerikUtils.EnumTryParse<StyleType>(sdType, true, ref styleType))
                {
                    styleDefinition.Type = styleType;
                }
                else
                {
                    return false;
                }

                // The metadata name wins; without it the CSS class name becomes the style name.
                if (cssDecalrations.Properties.TryGetValue(HtmlFormatProvider.METADATA_CSS_STYLE_NAME, out declaration))
                {
                    styleDefinition.Name = this.GetStringValueFromDeclaration(declaration);
                }
                else
                {
                    styleDefinition.Name = className;
                }

                // Runs before the properties are filled so that the final name, possibly with
                // underscores added, is settled first.
                this.FixStyleIfDefaultOrCustom(styleDefinition);

                // Character styles get span properties only, and Paragraph styles get both. Any
                // other parsed type, such as Table, makes the class produce no style.
                if (styleDefinition.Type == StyleType.Character)
                {
                    this.FillSpanProperties(styleDefinition.SpanProperties, EvaluateForStyle);
                    styleSet.SpanStyle = styleDefinition;
                }
                else if (styleDefinition.Type == StyleType.Paragraph)
                {
                    this.FillSpanProperties(styleDefinition.SpanProperties, EvaluateForStyle);
                    this.FillParagraphProperties(styleDefinition.ParagraphProperties, EvaluateForStyle);
                    styleSet.ParagraphStyle = styleDefinition;
                }
                else
                {
                    return false;
                }

                // BasedOnName and LinkedStyleName are set as plain names here.
                if (cssDecalrations.Properties.TryGetValue(HtmlFormatProvider.METADATA_CSS_STYLE_BASEDON_NAME, out declaration))
                {
                    styleDefinition.BasedOnName = this.GetStringValueFromDeclaration(declaration);
                }

                if (cssDecalrations.Properties.TryGetValue(HtmlFormatProvider.METADATA_CSS_STYLE_LINKED_NAME, out declaration))
                {
                    styleDefinition.LinkedStyleName = this.GetStringValueFromDeclaration(declaration);
                }
            }
            else
            {
                // Without metadata the class yields two styles, so the same class can be applied
                // to both spans and paragraphs. Both read the same declarations.
                StyleDefinition styleDefinitionOfSpan = new StyleDefinition(className + HtmlFormatProvider.SPAN_STYLE_IMPORT_SUFFIX, StyleType.Character);
                this.FixStyleIfDefaultOrCustom(styleDefinitionOfSpan);
                this.FillSpanProperties(styleDefinitionOfSpan.SpanProperties, EvaluateForStyle);
                styleSet.SpanStyle = styleDefinitionOfSpan;

                StyleDefinition styleDefinitionOfParagraph = new StyleDefinition(className + HtmlFormatProvider.PARAGRAPH_STYLE_IMPORT_SUFFIX, StyleType.Paragraph);
                this.FixStyleIfDefaultOrCustom(styleDefinitionOfParagraph);
                this.FillSpanProperties(styleDefinitionOfParagraph.SpanProperties, EvaluateForStyle);
                this.FillParagraphProperties(styleDefinitionOfParagraph.ParagraphProperties, EvaluateForStyle);
                styleSet.ParagraphStyle = styleDefinitionOfParagraph;
            }

            return true;
        }

        /// <summary>
        /// If the repository already holds a style with this name and the same type, the new one
        /// takes its IsCustom and IsDefault flags. If the type differs, an underscore is added and
        /// the lookup repeats, so "Heading1" as a Character style can become "Heading1_" or
        /// "Heading1__".
        /// </summary>
        private void FixStyleIfDefaultOrCustom(StyleDefinition sd)
        {
            StyleDefinition styleDefinition = this.document.StyleRepository.GetValueOrNull(sd.Name, true);
            if (styleDefinition != null)
            {
                if (styleDefinition.Type == sd.Type)
                {
                    sd.IsCustom = styleDefinition.IsCustom;
                    sd.IsDefault = styleDefinition.IsDefault;
                }
                else
                {
                    sd.Name += "_";
                    this.FixStyleIfDefaultOrCustom(sd);
                }
            }
        }

        /// <summary>
        /// The declaration's value must be a string; any other type throws InvalidCastException at
        /// this cast.
        /// </summary>
        private string GetStringValueFromDeclaration(StyleClassPropertyDeclarationBase declaration)
        {
            return (string)declaration.PropertyValue.Value;
        }
        #endregion

        #region annotations
        /// <summary>
        /// Called only for nodes typed as Annotation ("a"). A name attribute takes precedence over
        /// href, so an anchor with both becomes a bookmark and not a hyperlink.
        /// </summary>
        private void ProcessAnnotationsForNode(INode node, Action innerAction)
        {
            if (node.GetAttributeValue("name") != null)
            {
                this.ProcessBookmarkNode(node, innerAction);
            }
            else if (node.GetAttributeValue("href") != null)
            {
                this.ProcessHyperlinkNode(node, innerAction);
            }
            else
            {
                innerAction();
            }
        }

        /// <summary>
        /// The start and end are created as a pair. The start goes in before the inner content and
        /// the end after it, so the bookmark spans whatever the inner action adds.
        /// </summary>
        private void ProcessBookmarkNode(INode node, Action innerAction)
        {
            BookmarkRangeEnd bookmarkRangeEnd = new BookmarkRangeEnd();
            BookmarkRangeStart bookmarkRangeStart = (BookmarkRangeStart)bookmarkRangeEnd.CreatePairedStart();
            bookmarkRangeStart.Name = node.GetAttributeValue("name");

            // The paragraph is fetched once before the inner content runs, and the end marker is
            // later added to that same paragraph object.
            Paragraph paragraph = this.GetParagraphForContent(node);

            paragraph.Inlines.Add(bookmarkRangeStart);
            innerAction();
            paragraph.Inlines.Add(bookmarkRangeEnd);
        }

        /// <summary>
        /// Wraps the inner content between a paired hyperlink start and end, with the target taken
        /// from the target attribute.
        /// </summary>
        private void ProcessHyperlinkNode(INode node, Action innerAction)
        {
            HyperlinkRangeEnd hyperlinkRangeEnd = new HyperlinkRangeEnd();
            HyperlinkRangeStart hyperlinkRangeStart = (HyperlinkRangeStart)hyperlinkRangeEnd.CreatePairedStart();
            string href = node.GetAttributeValue("href");
            HyperlinkTargets target = HtmlHelper.StringToHyperlinkTarget(node.GetAttributeValue("target"));

            // A leading "#" marks an in-document anchor, and the "#" is stripped: "#top" gives
            // NavigateUri "top" with IsAnchor true. Any other href is kept as written.
            if (href.StartsWith("#"))
            {
                hyperlinkRangeStart.HyperlinkInfo = new HyperlinkInfo() { IsAnchor = true, NavigateUri = href.Substring(1), Target = target };
            }
            else
            {
                hyperlinkRangeStart.HyperlinkInfo = new HyperlinkInfo() { IsAnchor = false, NavigateUri = href, Target = target };
            }

            Paragraph paragraph = this.GetParagraphForContent(node);

            paragraph.Inlines.Add(hyperlinkRangeStart);
            innerAction();
            paragraph.Inlines.Add(hyperlinkRangeEnd);
        }
        #endregion

        #region helper method
        /// <summary>
        /// Returns a FontFamily the font manager knows, or the one picked by the substitution
        /// event. A FontFamily value is used as is. A string is first matched against the
        /// registered fonts one name at a time, and only then used whole as a family name.
        /// </summary>
        private FontFamily GetFontFamily(object value)
        {
            FontFamily toReturn = null;
            if (value is FontFamily)
            {
                toReturn = value as FontFamily;
            }
            else
            {
                // A null value becomes an empty string. A value that is neither FontFamily nor
                // string throws InvalidCastException here.
                string fontFamilyString = (string)value ?? string.Empty;
                FontFamily registeredFontFamily = this.GetRegisteredFontFamily(fontFamilyString);
                if (registeredFontFamily != null)
                {
                    return registeredFontFamily;
                }
                toReturn = new FontFamily(fontFamilyString);
            }

            // A family the font manager already knows is returned without raising the substitution
            // event.
            if (Layout.FontManager.HasRegisteredFontFamily(toReturn))
            {
                return toReturn;
            }

            // Arial is offered as the default. The FontSubstituting handler can replace it, and
            // whatever SubstitutionFontFamily holds after the event is returned.
            FontFamily substitutionFont = new FontFamily("Arial");
            FontSubstitutingEventArgs args = new FontSubstitutingEventArgs(toReturn.Source, substitutionFont);
            this.importSettings.OnFontSubstituting(args);

            return args.SubstitutionFontFamily;
        }

        /// <summary>
        /// The outer loop runs over the CSS names, so the first listed name that is registered
        /// wins, whatever order the registry uses. Matching ignores case, and each name is trimmed,
        /// so " verdana" matches Verdana.
        /// </summary>
        private FontFamily GetRegisteredFontFamily(string fontFamilyName)
        {
            Utils.Guard.ThrowExceptionIfNull(fontFamilyName, "fontFamilyName");

            IEnumerable<string> fontFamilyNames = fontFamilyName.Split(FontFamilySeparator)
                .Select(s => s.Trim());

            var registeredFonts = Layout.FontManager.GetRegisteredFonts();
            foreach (string name in fontFamilyNames)
            {
                foreach (var fontFamilyInfo in registeredFonts)
                {
                    if (string.Compare(fontFamilyInfo.Source, name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return fontFamilyInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Accepts either a model BorderStyle value or a CSS string for HtmlHelper to convert.
        /// Anything else gives null, which ReadBorder treats as "keep the default style".
        /// </summary>
        internal static BorderStyle? ConvertToBorderStyle(object obj)
        {
            if (obj is Model.BorderStyle)
            {
                return (Model.BorderStyle)obj;
            }
            else if (obj is string)
            {
                return HtmlHelper.StringToBorderStyle((string)obj);
            }
            return null;
        }

        /// <summary>
        /// Lower-cases the value, then matches only "italic" and "normal"; other values, such as
        /// "oblique", give null. The value must not be null.
        /// </summary>
        internal static FontStyle? ConvertToFontStyle(string value)
        {
            if (string.CompareOrdinal(value.ToLower(), "italic") == 0)
            {
                return FontStyles.Italic;
            }
            else if (string.CompareOrdinal(value.ToLower(), "normal") == 0)
            {
                return FontStyles.Normal;
            }
            return null;
        }

        /// <summary>
        /// A string that the static overload cannot map becomes Normal. A non-string value must
        /// already be a FontStyle, or the cast throws.
        /// </summary>
        private FontStyle ConvertToFontStyle(object value)
        {
            if (value.GetType() == typeof(string))
            {
                string strValue = (string)value;
                FontStyle? fontStyle = ConvertToFontStyle(strValue);
                if (fontStyle.HasValue)
                {
                    return fontStyle.Value;
                }
                else
                {
                    return FontStyles.Normal;
                }
            }
            else
            {
                return (FontStyle)value;
            }
        }

        /// <summary>
        /// Matches case-insensitively: "lighter" gives Medium and "bolder" gives SemiBold. Numeric
        /// weights such as "700" give null.
        /// </summary>
        internal static FontWeight? ConvertToFontWeight(string strValue)
        {
            if (string.CompareOrdinal(strValue.ToLower(), "bold") == 0)
            {
                return FontWeights.Bold;
            }
            else if (string.CompareOrdinal(strValue.ToLower(), "normal") == 0)
            {
                return FontWeights.Normal;
            }
            else if (string.CompareOrdinal(strValue.ToLower(), "lighter") == 0)
            {
                return FontWeights.Medium;
            }
            else if (string.CompareOrdinal(strValue.ToLower(), "bolder") == 0)
            {
                return FontWeights.SemiBold;
            }
            return null;
        }

        /// <summary>
        /// This overload is the one FillSpanProperties uses. It maps only the string "bold" to
        /// Bold; any other string, including "bolder" or "700", gives Normal. Non-string values
        /// must already be FontWeight.
        /// </summary>
        private FontWeight ConvertToFontWeight(object value)
        {
            if (value.GetType() == typeof(string))
            {
                string strValue = (string)value;
                if (strValue.ToLower() == "bold")
                {
                    return FontWeights.Bold;
                }
                else
                {
                    return FontWeights.Normal;
                }
            }
            else
            {
                return (FontWeight)value;
            }
        }

        /// <summary>
        /// Updates currentValue in place and returns false for the relative units (percent and em)
        /// and true otherwise. Every unit case whose number fails to parse jumps to default.
        /// </summary>
        internal static bool ConvertUnit(Unit unit, string value, ref double currentValue)
        {
            double val;
            switch (unit)
            {
                // Scales the current value: with currentValue 16 and value "150", the result is 16
                // × 1.5 = 24.
                case Unit.Percent:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        goto default;
                    }
                    else
                    {
                        currentValue = currentValue * (val / 100);
                        return false;
                    }
                // Multiplies by the em factor: with currentValue 16 and "1.5", the result is 24.
                case Unit.EM:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        goto default;
                    }
                    else
                    {
                        currentValue = currentValue * val;
                        return false;
                    }
                // The absolute units convert the parsed number to device-independent pixels and
                // multiply the current value by it, then return true.
                case Unit.MM:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        goto default;
                    }
                    else
                    {
                        currentValue = currentValue * Model.Unit.MmToDip(val);
                        return true;
                    }
                case Unit.CM:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        goto default;
                    }
                    else
                    {
                        currentValue = currentValue * Model.Unit.CmToDip(val);
                        return true;
                    }
                case Unit.IN:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        goto default;
                    }
                    else
                    {
                        currentValue = currentValue * Model.Unit.InchToDip(val);
                        return true;
                    }
                case Unit.PT:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        goto default;
                    }
                    else
                    {
                        currentValue = currentValue * Model.Unit.PointToDip(val);
                        return true;
                    }
                // Also reached for unknown units. A number that parses replaces currentValue
                // outright; otherwise currentValue is left unchanged, and the method returns true
                // in both cases.
                default:
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                    {
                        currentValue = val;
                    }

                    return true;
            }                    
        }

        /// <summary>
        /// Only the string "underline", in any case, maps to a line; other strings give null. A
        /// non-string value must already be a LineDecoration.
        /// </summary>
        private LineDecoration ConvertToUnderlineDecoration(object value)
        {
            if (value.GetType() == typeof(string))
            {
                string strValue = (string)value;
                if (strValue.ToLower() == "underline")
                {
                    return UnderlineTypes.Line;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return (LineDecoration)value;
            }
        }

        /// <summary>
        /// Case-insensitive. Any string other than right, center or justify, "left" included, gives
        /// Left. A non-string value must already be a RadTextAlignment.
        /// </summary>
        private RadTextAlignment ConvertToTextAligment(object value)
        {
            if (value.GetType() == typeof(string))
            {
                string strValue = (string)value;
                if (strValue.ToLower() == "right")
                {
                    return RadTextAlignment.Right;
                }
                else if (strValue.ToLower() == "center")
                {
                    return RadTextAlignment.Center;
                }
                else if (strValue.ToLower() == "justify")
                {
                    return RadTextAlignment.Justify;
                }
                else
                {
                    return RadTextAlignment.Left;
                }
            }
            else
            {
                return (RadTextAlignment)value;
            }
        }

        /// <summary>
        /// Builds a Span for a text node. The current character style is applied first, then
        /// properties are evaluated on the text's parent element against the style chain from
        /// GetActiveSpanStyles.
        /// </summary>
        internal Span CreateSpanFromTextNode(INode childNode, Paragraph paragraph, IEnumerable<string> disregarderdDefaultStyleBagPropertiesCollection = null)
        {
            Span span = new Span();

            // The style has to be set before GetActiveSpanStyles runs, because that method walks
            // span.Style.
            this.SetSpanStyleFromNode(span);
            span.Text = childNode.NodeValue;

            List<StyleDefinition> currentStyles = this.GetActiveSpanStyles(span, paragraph);

            bool EvaluateProperty(string propName, bool isPropertyInheriting, out PropertyEvaluationResult result, IEnumerable<string> disregarderdDefaultStyleBagProperties)
            {
                // A text node has no styles of its own, so lookups go to its parent element.
                return this.styleEvaluator.EvaluatePropertyValueOfElementWithStyle(childNode.ParentNode, propName, currentStyles, isPropertyInheriting, out result, disregarderdDefaultStyleBagProperties);
            }

            this.FillSpanProperties(
                span.SpanProperties,
                EvaluateProperty,
                disregarderdDefaultStyleBagPropertiesCollection);

            return span;
        }

        /// <summary>
        /// Shared by FillSpanProperties and FillParagraphProperties, so the same mapping code can
        /// read from a node's cascade, a default-style fallback or a flat declaration list.
        /// </summary>
        private delegate bool EvaluateProperty(string propertyName, bool isPropertyInheriting, out PropertyEvaluationResult result, IEnumerable<string> disregarderdDefaultStyleBagProperties);

        /// <summary>
        /// Maps each CSS property that the delegate resolves onto the span properties; a property
        /// that does not resolve leaves the existing value in place. String values are interpreted
        /// here, and non-string values are cast to the model type.
        /// </summary>
        private void FillSpanProperties(SpanProperties spanProps, EvaluateProperty evalFunction, IEnumerable<string> disregarderdDefaultStyleBagPropertiesCollection = null)
        {
            PropertyEvaluationResult result;

            if (evalFunction("color", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                spanProps.ForeColor = result.ValueAsColor;
            }

            if (evalFunction("background-color", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                spanProps.HighlightColor = result.ValueAsColor;
            }

            if (evalFunction("font-family", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                spanProps.FontFamily = this.GetFontFamily(result.Value);
            }

            if (evalFunction("font-style", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                spanProps.FontStyle = this.ConvertToFontStyle(result.Value);
            }

            if (evalFunction("font-weight", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                spanProps.FontWeight = this.ConvertToFontWeight(result.Value);
            }

            // A string value sets an underline only when it is exactly "underline"; other strings
            // leave the property unset.
            if (evalFunction("text-decoration-underline", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                if (result.Value.GetType() == typeof(string))
                {
                    string strValue = (string)result.Value;
                    if (strValue == "underline")
                    {
                        spanProps.UnderlineDecoration = this.ConvertToUnderlineDecoration((string)result.Value);
                    }
                }
                else
                {
                    spanProps.UnderlineDecoration = (LineDecoration)result.Value;
                }
            }

            // Only the string "line-through" turns strikethrough on. Nothing here turns it off,
            // and non-string values are ignored.
            if (evalFunction("text-decoration-strikethrough", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                if (result.Value.GetType() == typeof(string))
                {
                    string strValue = (string)result.Value;
                    if (strValue == "line-through")
                    {
                        spanProps.Strikethrough = true;
                    }
                }
            }

            // The strings "sub" and "super" set the baseline alignment, and other strings leave it
            // alone. A non-string value must already be a BaselineAlignment, as pushed for sub and
            // sup tags.
            if (evalFunction("vertical-align", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                if (result.Value.GetType() == typeof(string))
                {
                    string strValue = (string)result.Value;
                    if (strValue == "sub")
                    {
                        spanProps.BaselineAlignment = Model.BaselineAlignment.Subscript;
                    }
                    else if (strValue == "super")
                    {
                        spanProps.BaselineAlignment = Model.BaselineAlignment.Superscript;
                    }
                }
                else
                {
                    spanProps.BaselineAlignment = (Model.BaselineAlignment)result.Value;
                }
            }

            // cache current font size because we need it for smaller and larger
            if (evalFunction("font-size", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                // For example, with an initial size of 16, "larger" gives 19 and "smaller" gives
                // 13.
                double initialFontSize = spanProps.FontSize;

                if (result.Value.GetType() == typeof(string))
                {
                    string strValue = (string)result.Value;

                    // Keywords match without regard to case and map by index to AbsoluteFontSizes:
                    // "Medium" gives 18.
                    if (string.Compare(strValue, CssRelativeFontSizes[0], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[0];
                    }
                    else if (string.Compare(strValue, CssRelativeFontSizes[1], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[1];
                    }
                    else if (string.Compare(strValue, CssRelativeFontSizes[2], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[2];
                    }
                    else if (string.Compare(strValue, CssRelativeFontSizes[3], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[3];
                    }
                    else if (string.Compare(strValue, CssRelativeFontSizes[4], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[4];
                    }
                    else if (string.Compare(strValue, CssRelativeFontSizes[5], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[5];
                    }
                    else if (string.Compare(strValue, CssRelativeFontSizes[6], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = AbsoluteFontSizes[6];
                    }
                    else if (string.Compare(strValue, "larger", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = initialFontSize + 3;
                    }
                    else if (string.Compare(strValue, "inherit", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // do nothing, since the value is inherit
                    }
                    else if (string.Compare(strValue, "smaller", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        spanProps.FontSize = initialFontSize - 3;
                    }
                    else
                    {
                        // Only a bare number parses: "12" sets 12. A value like "12px" fails
                        // TryParse and leaves the size unchanged.
                        double fontSize;
                        if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize))
                        {
                            spanProps.FontSize = fontSize;
                        }
                    }
                }
                else
                {
                    // Non-string values, such as the size pushed by PushHeaderFontStyle, must
                    // already be doubles.
                    spanProps.FontSize = (double)result.Value;
                }
            }
        }

        /// <summary>
        /// The order is: document style, then the span's style and its BasedOn chain, then the
        /// paragraph's style and its chain. A style with no BasedOn ends each chain.
        /// </summary>
        private List<StyleDefinition> GetActiveSpanStyles(Span span, Paragraph paragraph)
        {
            List<StyleDefinition> currentStyles = new List<StyleDefinition>();

            currentStyles.Add(this.document.Style);

            // add the spans styles after the document styles
            StyleDefinition styleDef = span.Style;
            while (styleDef != null)
            {
                currentStyles.Add(styleDef);
                styleDef = styleDef.BasedOn;
            }

            //add the paragraphs styles after the span properties
            styleDef = paragraph.Style;
            while (styleDef != null)
            {
                currentStyles.Add(styleDef);
                styleDef = styleDef.BasedOn;
            }

            return currentStyles;
        }

        /// <summary>
        /// Leaves span.Style unset when the evaluator reports no character style for the current
        /// position.
        /// </summary>
        private void SetSpanStyleFromNode(Span span)
        {
            var styleToApply = this.styleEvaluator.GetCurrentCharacterStyle();
            if (styleToApply != null)
            {
                span.Style = styleToApply;
            }
        }
        #endregion

        /// <summary>
        /// Parses the stream as UTF-8, sets up a fresh document with one section, registers every
        /// style element's CSS, builds style definitions, then walks the body. A document without a
        /// body is returned empty, with only its section.
        /// </summary>
        public RadDocument Import(Stream input)
        {
            HtmlParser parser = new HtmlParser();
            HtmlParserMessageCollection messages = new HtmlParserMessageCollection();
            parser.Options.CharEncoding = CharEncoding.UTF8;

            IDocument dom = parser.ParseDom(input, messages);
            this.document = new RadDocument();
            // Clearing the default style's spacing before and after means paragraphs take spacing
            // only from CSS or styles.
            this.document.Style.ParagraphProperties.spacingBeforeProperty.ClearValue();
            this.document.Style.ParagraphProperties.spacingAfterProperty.ClearValue();

            // Heading styles are adjusted before any content is built, so paragraphs that pick up
            // Heading1–6 use the changed definitions.
            if (this.importSettings.UseHtmlHeadingStyles)
            {
                this.ChangeDocumentHeadingAsHtmlStyles(document);
            }

            Section section = new Section();
            this.document.Sections.Add(section);

            // The root frame points at the section, so top-level blocks go there until a table
            // cell pushes its own frame.
            HtmlDocumentImporterState state = new HtmlDocumentImporterState();
            state.Container = section;

            this.shouldAddToList = false;
            this.listStack = new Stack<Tuple<DocumentList, bool[]>>();

            this.stateStack = new Stack<HtmlDocumentImporterState>();
            this.stateStack.Push(state);

            var bodyElementNode = dom.GetElementsByTagName("body");
            if (bodyElementNode == null || bodyElementNode.Length == 0)
                return this.document;

            // For each item yielded by Children(), the text of its first child is parsed as CSS.
            // Every rule set is registered before ExtractStyleDefinitionsFromCss reads the
            // evaluator's RuleSets, so all style elements are known before styles are built.
            var styleElementNode = dom.GetElementsByTagName("style");
            foreach (var child in styleElementNode.Children())
            {
                if (child.FirstChild != null)
                {
                    IList<RuleSet> ruleSets = Parser.ParseStyleNodeValue(child.FirstChild.NodeValue);
                    foreach (RuleSet rs in ruleSets)
                    {
                        this.styleEvaluator.RegisterRuleSet(rs);
                    }
                }
            }

            this.ExtractStyleDefinitionsFromCss();

            // Processing starts at the first body element; any later body elements are not walked.
            INode currNode = bodyElementNode.Item(0);
            this.ProcessNode(currNode);

            // A trailing paragraph with no inlines is dropped. Only the first section is checked,
            // and it is also the only section Import creates.
            var lastParagraphInLastSection = this.document.Sections.First.Blocks.Last as Paragraph;
            if (lastParagraphInLastSection != null && lastParagraphInLastSection.Inlines.First == null)
            {
                this.document.Sections.First.Blocks.Remove(lastParagraphInLastSection);
            }

            return this.document;
        }

        /// <summary>
        /// Builds an ImageInline from an img node: size from CSS or attributes, alt and title text,
        /// then the image source from a data URI or through the load-image event.
        /// </summary>
        private ImageInline CreateImageInlineFromNode(INode currNode)
        {
            ImageInline image = new ImageInline();

            var imageSrc = currNode.GetAttributeValue("src");

            object widthValue = currNode.GetAttributeValue("width");
            PropertyEvaluationResult propertyEvaluationResult;
            // A CSS width is used unless its unit is percent; otherwise the width attribute is
            // used, so style="width:50%" width="200" gives 200. Height follows the same rule.
            if (this.styleEvaluator.EvaluatePropertyValue(currNode, "width", true, out propertyEvaluationResult) &&
                !(propertyEvaluationResult.Unit != null && propertyEvaluationResult.Unit == Unit.Percent))
            {
                image.Width = propertyEvaluationResult.ValueAsDouble;
            }
            else if (widthValue != null)
            {
                image.Width = HtmlHelper.ConvertToDouble(widthValue);
            }

            object heightValue = currNode.GetAttributeValue("height");
            if (this.styleEvaluator.EvaluatePropertyValue(currNode, "height", true, out propertyEvaluationResult) &&
                !(propertyEvaluationResult.Unit != null && propertyEvaluationResult.Unit == Unit.Percent))
            {
                image.Height = propertyEvaluationResult.ValueAsDouble;
            }
            else if (heightValue != null)
            {
                image.Height = HtmlHelper.ConvertToDouble(heightValue);
            }
            
            object alt = currNode.GetAttributeValue("alt");
            if (alt != null)
            {
                image.Alt = (string)alt;
            }

            object title = currNode.GetAttributeValue("title");
            if (title != null)
            {
                image.Title = (string)title;
            }

            // With no src attribute the image has no data and no source.
            if (imageSrc != null)
            {
                if (imageSrc.StartsWith(INLINE_IMAGE_PREFIX))
                {
                    this.LoadImageFromBase64String(image, imageSrc);
                }
                else
                {
                    // The LoadImage event lets the caller supply the image. When it is not
                    // handled, UriSource is built from args.Url as a relative or absolute URI.
                    LoadImageEventArgs args = new LoadImageEventArgs(image, imageSrc);
                    if (this.importSettings != null)
                    {
                        this.importSettings.CallOnLoadImageEvent(args);
                    }

                    if (!args.Handled)
                    {
                        image.UriSource = new Uri(args.Url, UriKind.RelativeOrAbsolute);
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Takes the extension between the data URI prefix and the first ';', and the data after
        /// the first ','. "data:image/png;base64,..." gives extension "png". Without a ';', or with
        /// an extension outside the listed set, the image is left without data.
        /// </summary>
        private void LoadImageFromBase64String(ImageInline img, string imageSrc)
        {
            int extensionEnd = imageSrc.IndexOf(';');
            int startOfData = imageSrc.IndexOf(',');
            if (extensionEnd < 0)
            {
                return;
            }
            string extension = imageSrc.Substring(INLINE_IMAGE_PREFIX.Length, extensionEnd - INLINE_IMAGE_PREFIX.Length).ToLower();
            if (extension == "jpg" ||
                extension == "jpeg" ||
                extension == "png" ||
                extension == "bmp" ||
                extension == "tif" ||
                extension == "tiff" ||
                extension == "gif")
            {
                img.Extension = extension;

                imageSrc = imageSrc.Substring(startOfData + 1);
                img.RawData = imageSrc;
            }
        }

        /// <summary>
        /// Style comes first, then properties, because SetParagraphPropertiesFromNode builds its
        /// style chain from paragraph.Style. The list join comes last, since
        /// FillParagraphProperties reads shouldAddToList to decide whether to fill the list symbol
        /// properties.
        /// </summary>
        private Paragraph CreateParagraphFromNode(INode node)
        {
            Paragraph paragraph = new Paragraph();
                        
            this.SetParagraphStyleFromNode(paragraph, node);
            this.SetParagraphPropertiesFromNode(node, paragraph);
            // Joins the paragraph to the innermost list at the current level, then clears the flag
            // so the item's later paragraphs stay out of the list.
            if (this.shouldAddToList && this.listStack.Count > 0)
            {
                this.listStack.Peek().Item1.AddParagraph(paragraph, this.listLevel);
                this.shouldAddToList = false;
            }

            return paragraph;
        }

        /// <summary>
        /// With UseHtmlHeadingStyles on and an h1–h6 node, the built-in heading style is used, and
        /// locally set paragraph properties from the evaluator's paragraph style are copied over
        /// it. Otherwise the evaluator's style is applied, or NormalWeb when there is none.
        /// </summary>
        private void SetParagraphStyleFromNode(Paragraph paragraph, INode node)
        {
            var styleToApply = this.styleEvaluator.GetCurrentParagraphStyle();
            if (this.importSettings.UseHtmlHeadingStyles &&
                !string.IsNullOrEmpty(node.NodeName) && this.regex.IsMatch(node.NodeName))
            {
                // The heading number is the last character of the node name: "h3" gives 3.
                string headingNumberStr = node.NodeName.Substring(node.NodeName.Length - 1, 1);
                string headingStyleName = RadDocumentDefaultStyles.GetHeadingStyleNameByIndex(int.Parse(headingNumberStr));

                paragraph.StyleName = headingStyleName;

                if (styleToApply != null)
                {
                    // Only values whose source is Local are copied, so a CSS class can tweak a
                    // heading without replacing its style.
                    paragraph.Properties.CopyAllPropertiesFrom(styleToApply.ParagraphProperties, (RadValueSource source) => source == RadValueSource.Local);
                }
            }
            else
            {
                if (styleToApply != null)
                {
                    paragraph.Style = styleToApply;
                }
                else
                { 
                    paragraph.StyleName = RadDocumentDefaultStyles.NormalWebStyleName;
                }
            }
        }

        /// <summary>
        /// In right-to-left paragraphs, Left and Right swap so the text lines up on the same side
        /// of the page. This depends on FlowDirection having been set before
        /// FillParagraphProperties runs.
        /// </summary>
        private RadTextAlignment ConvertToProperTextAlignment(ParagraphProperties paragraphProps, RadTextAlignment textAlignment)
        {
            if (paragraphProps.FlowDirection == FlowDirection.RightToLeft)
            {
                switch (textAlignment)
                {
                    case RadTextAlignment.Left:
                        return RadTextAlignment.Right;
                    case RadTextAlignment.Right:
                        return RadTextAlignment.Left;
                }
            }

            return textAlignment;
        }

        /// <summary>
        /// Reads direction from CSS, or from the dir attribute when CSS does not resolve it, then
        /// fills paragraph properties from the node against the document style and the paragraph's
        /// style chain.
        /// </summary>
        internal void SetParagraphPropertiesFromNode(INode node, Paragraph paragraph, 
            IEnumerable<string> disregarderdDefaultStyleBagPropertiesCollection = null)
        {      
            List<StyleDefinition> currentStyles = new List<StyleDefinition>();
            currentStyles.Add(this.document.Style);
            
            if (paragraph.Style != null)
            {
                StyleDefinition styleDef = paragraph.Style;
                while (styleDef != null)
                {
                    currentStyles.Add(styleDef);
                    styleDef = styleDef.BasedOn;
                }
            }

            bool EvaluateProperty(string propName, bool isPropertyInheriting, out PropertyEvaluationResult evaluationResult, IEnumerable<string> disregarderdDefaultStyleBagProperties)
            {
                return this.styleEvaluator.EvaluatePropertyValueOfElementWithStyle(node, propName, currentStyles, isPropertyInheriting, out evaluationResult, disregarderdDefaultStyleBagProperties);
            }
            
            PropertyEvaluationResult result;

            // Direction must be set before FillParagraphProperties runs, because the alignment
            // swap reads paragraphProps.FlowDirection. Only "rtl" changes the direction; other
            // values leave the default.
            if (styleEvaluator.EvaluatePropertyValue(node, "direction", true, out result))
            {
                if (result.Value.Equals("rtl"))
                {
                    paragraph.FlowDirection = FlowDirection.RightToLeft;
                }
            }
            else if (!string.IsNullOrEmpty(node.GetAttributeValue("dir")) && node.GetAttributeValue("dir").ToLower() == "rtl")
            {
                paragraph.FlowDirection = FlowDirection.RightToLeft;
            }

            this.FillParagraphProperties(
                paragraph.ParagraphProperties, 
                EvaluateProperty,
                disregarderdDefaultStyleBagPropertiesCollection);
        }

        /// <summary>
        /// Maps the resolved CSS paragraph properties onto paragraphProps. Margins, indents, line
        /// height and background are looked up without inheritance, while alignment is inherited.
        /// </summary>
        private void FillParagraphProperties(ParagraphProperties paragraphProps, EvaluateProperty evalFunction,
            IEnumerable<string> disregarderdDefaultStyleBagPropertiesCollection = null)
        {
            PropertyEvaluationResult result;

            if (evalFunction("align", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.TextAlignment = this.ConvertToProperTextAlignment(paragraphProps, this.ConvertToTextAligment(result.Value));
            }

            // text-align runs after the align attribute, so text-align wins when both resolve.
            if (evalFunction("text-align", true, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.TextAlignment = this.ConvertToProperTextAlignment(paragraphProps, this.ConvertToTextAligment(result.Value));
            }

            if (evalFunction("margin-left", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.LeftIndent = result.ValueAsDouble;
            }

            // An explicit margin-top turns automatic spacing before off, so the given value is
            // used as is; margin-bottom does the same for spacing after.
            if (evalFunction("margin-top", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.SpacingBefore = result.ValueAsDouble;
                paragraphProps.AutomaticSpacingBefore = false;
            }

            if (evalFunction("text-indent", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.FirstLineIndent = result.ValueAsDouble;
            }

            if (evalFunction("margin-right", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.RightIndent = result.ValueAsDouble;
            }

            if (evalFunction("margin-bottom", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.SpacingAfter = result.ValueAsDouble;
                paragraphProps.AutomaticSpacingAfter = false;
            }

            // A zero value is ignored. Absolute units give AtLeast spacing with the resolved
            // value, while percent, em or no unit give Auto, so "1.5" becomes Auto with 1.5.
            if (evalFunction("line-height", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                if (result.ValueAsDouble != 0.0)
                {
                    if (result.Unit != null && result.Unit.Value != Unit.Percent && result.Unit.Value != Unit.EM)
                    {
                        paragraphProps.LineSpacingType = LineSpacingType.AtLeast;
                    }
                    else
                    {
                        paragraphProps.LineSpacingType = LineSpacingType.Auto;
                    }

                    paragraphProps.LineSpacing = result.ValueAsDouble;
                }
            }

            if (evalFunction("background-color", false, out result, disregarderdDefaultStyleBagPropertiesCollection))
            {
                paragraphProps.Background = result.ValueAsColor;
            }

            // Only while a list paragraph is being created: the item's span formatting is copied
            // onto the list symbol.
            if (this.shouldAddToList)
            {
                this.FillSpanProperties(paragraphProps.ParagraphSymbolProperties, evalFunction, disregarderdDefaultStyleBagPropertiesCollection);
            }
        }

        /// <summary>
        /// Pushes a bold font at the given size for the heading node, used when the built-in
        /// heading styles are not in use.
        /// </summary>
        private void PushHeaderFontStyle(INode node, double fontSize)
        {
            var bag = new ElementStyleBag(node);
            bag.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-size", fontSize));
            bag.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-weight", FontWeights.Bold));
            
            this.styleEvaluator.PushStyleNodeValue(bag);
        }

        /// <summary>
        /// Rewrites the built-in Heading1–6 styles: their linked character styles get Times New
        /// Roman, bold and black at the listed sizes, and their paragraphs get line spacing 1.18
        /// and the listed spacing with zero indents. It relies on each heading style and its
        /// LinkedStyle being present. The sizes match those PushPredefinedStyleNode pushes when the
        /// setting is off.
        /// </summary>
        private void ChangeDocumentHeadingAsHtmlStyles(RadDocument document)
        {
            StyleDefinition heading1 = document.StyleRepository.GetValueOrNull("Heading1", true);
            heading1.LinkedStyle.SpanProperties.FontSize = 32;
            heading1.LinkedStyle.SpanProperties.FontFamily = new FontFamily("Times New Roman");
            heading1.LinkedStyle.SpanProperties.FontWeight = FontWeights.Bold;
            heading1.LinkedStyle.SpanProperties.ForeColor = Colors.Black;
            heading1.ParagraphProperties.LineSpacing = 1.18;
            heading1.ParagraphProperties.SpacingAfter = 21;
            heading1.ParagraphProperties.SpacingBefore = 0;
            heading1.ParagraphProperties.LeftIndent = 0;
            heading1.ParagraphProperties.RightIndent = 0;

            StyleDefinition heading2 = document.StyleRepository.GetValueOrNull("Heading2", true);
            heading2.LinkedStyle.SpanProperties.FontSize = 24;
            heading2.LinkedStyle.SpanProperties.FontFamily = new FontFamily("Times New Roman");
            heading2.LinkedStyle.SpanProperties.FontWeight = FontWeights.Bold;
            heading2.LinkedStyle.SpanProperties.ForeColor = Colors.Black;
            heading2.ParagraphProperties.LineSpacing = 1.18;
            heading2.ParagraphProperties.SpacingAfter = 19;
            heading2.ParagraphProperties.SpacingBefore = 19;
            heading2.ParagraphProperties.LeftIndent = 0;
            heading2.ParagraphProperties.RightIndent = 0;

            StyleDefinition heading3 = document.StyleRepository.GetValueOrNull("Heading3", true);
            heading3.LinkedStyle.SpanProperties.FontSize = 19;
            heading3.LinkedStyle.SpanProperties.FontFamily = new FontFamily("Times New Roman");
            heading3.LinkedStyle.SpanProperties.FontWeight = FontWeights.Bold;
            heading3.LinkedStyle.SpanProperties.ForeColor = Colors.Black;
            heading3.ParagraphProperties.LineSpacing = 1.18;
            heading3.ParagraphProperties.SpacingAfter = 18;
            heading3.ParagraphProperties.SpacingBefore = 18;
            heading3.ParagraphProperties.LeftIndent = 0;
            heading3.ParagraphProperties.RightIndent = 0;

            StyleDefinition heading4 = document.StyleRepository.GetValueOrNull("Heading4", true);
            heading4.LinkedStyle.SpanProperties.FontSize = 16;
            heading4.LinkedStyle.SpanProperties.FontFamily = new FontFamily("Times New Roman");
            heading4.LinkedStyle.SpanProperties.FontWeight = FontWeights.Bold;
            heading4.LinkedStyle.SpanProperties.ForeColor = Colors.Black;
            heading4.LinkedStyle.SpanProperties.FontStyle = FontStyles.Normal;
            heading4.ParagraphProperties.LineSpacing = 1.18;
            heading4.ParagraphProperties.SpacingAfter = 21;
            heading4.ParagraphProperties.SpacingBefore = 21;
            heading4.ParagraphProperties.LeftIndent = 0;
            heading4.ParagraphProperties.RightIndent = 0;

            StyleDefinition heading5 = document.StyleRepository.GetValueOrNull("Heading5", true);
            heading5.LinkedStyle.SpanProperties.FontSize = 13;
            heading5.LinkedStyle.SpanProperties.FontFamily = new FontFamily("Times New Roman");
            heading5.LinkedStyle.SpanProperties.FontWeight = FontWeights.Bold;
            heading5.LinkedStyle.SpanProperties.ForeColor = Colors.Black;
            heading5.ParagraphProperties.LineSpacing = 1.18;
            heading5.ParagraphProperties.SpacingAfter = 22;
            heading5.ParagraphProperties.SpacingBefore = 22;
            heading5.ParagraphProperties.LeftIndent = 0;
            heading5.ParagraphProperties.RightIndent = 0;

            StyleDefinition heading6 = document.StyleRepository.GetValueOrNull("Heading6", true);
            heading6.LinkedStyle.SpanProperties.FontSize = 11;
            heading6.LinkedStyle.SpanProperties.FontFamily = new FontFamily("Times New Roman");
            heading6.LinkedStyle.SpanProperties.FontWeight = FontWeights.Bold;
            heading6.LinkedStyle.SpanProperties.ForeColor = Colors.Black;
            heading6.LinkedStyle.SpanProperties.FontStyle = FontStyles.Normal;
            heading6.ParagraphProperties.LineSpacing = 1.18;
            heading6.ParagraphProperties.SpacingAfter = 24;
            heading6.ParagraphProperties.SpacingBefore = 24;
            heading6.ParagraphProperties.LeftIndent = 0;
            heading6.ParagraphProperties.RightIndent = 0;
        }

        /// <summary>
        /// Clamps to the keyword range: -1 gives "xx-small", 9 gives "xx-large", and 3 gives
        /// "medium".
        /// </summary>
        internal string GetCssRelativeFontSize(int value)
        {
            if (value < 0)
            {
                return CssRelativeFontSizes[0];
            }
            else if (value > CssRelativeFontSizes.Length - 1)
            {
                return CssRelativeFontSizes[CssRelativeFontSizes.Length - 1];
            }
            else
            {
                return CssRelativeFontSizes[value];
            }
        }

        /// <summary>
        /// Every node, apart from skipped types, pushes a begin marker, its tag's predefined styles
        /// and its own style before its content is handled, and ends with one Pop. Table rows and
        /// cells follow the same sequence, so the evaluator's stack stays in step with the DOM
        /// walk.
        /// </summary>
        private void ProcessNode(INode node)
        {
            if (NodeTypesToSkip.Contains(node.NodeType))
            {
                return;
            }
            this.styleEvaluator.PushNewNodeBegin(node);
            this.PushPredefinedStyleNode(node);
            this.styleEvaluator.PushNodeStyle(node);

            // New code block importers are created for each node and receive this importer, so
            // they can use its internal helpers and state.
            CodeBlockImporter codeBlockImporter = new CodeBlockImporter(this);
            RadEditorCodeBlockImporter radEditorCodeBlockImporter = new RadEditorCodeBlockImporter(this);

            // The order decides the handler. Leaves go first, then anything that has a numbering
            // format (ol, ul, or any element with a resolvable list-style-type), then paragraphs
            // and li, code blocks, tables, and finally generic containers.
            Action innerAction = () =>
                {
                    if (NodeIsContentNode(node))
                    {
                        this.ProcessContentNode(node);
                    }
                    else if (GetNodeNumberingFormat(this.styleEvaluator, node).HasValue)
                    {
                        this.ProcessListNode(node);
                    }
                    else if (NodeIsParagraph(node)) // This is paragraph node
                    {
                        this.ProcessParagraphNode(node);
                    }
                    else if (NodeIsRadEditorCodeSnippet(node))
                    {
                        radEditorCodeBlockImporter.Import(node);
                    }
                    else if (HtmlDocumentImporter.NodeIsCodeSnippet(node))
                    {
                        codeBlockImporter.Import(node);
                    }
                    else if (NodeIsTable(node))
                    {
                        this.ProcessTableNode(node);
                    }
                    else
                    {
                        this.ProcessGenericNode(node);
                    }
                };

            // Anchors run the same handling inside a bookmark or hyperlink range, so the markers
            // wrap everything the anchor's children produce.
            if (NodeIsAnnotation(node))
            {
                this.ProcessAnnotationsForNode(node, innerAction);
            }
            else
            {
                innerAction();
            }

            this.styleEvaluator.Pop();
        }

        /// <summary>
        /// Walks the children of a container. Block elements (div, blockquote) first separate
        /// themselves from earlier content, with a new paragraph after a closed paragraph or a line
        /// break in an open one, and afterwards mark the state so the next content starts on a new
        /// line.
        /// </summary>
        private void ProcessGenericNode(INode node)
        {
            if (NodeIsBlockElement(node))
            {
                // After a closed paragraph, the block starts its own paragraph, built from this
                // node's styles.
                if (this.CurrentState.IsAfterParagraph)
                {
                    this.AddBlock(this.CreateParagraphFromNode(node));
                    this.CurrentState.IsAfterParagraph = false;
                }
                else
                {
                    // In an open paragraph, a break is added only if it already has inlines or a
                    // block just ended, so an empty paragraph never starts with a break.
                    Paragraph paragraph = this.CurrentBlock as Paragraph;
                    if (paragraph != null)
                    {
                        if (this.CurrentState.IsAfterBlock || paragraph.Inlines.Count > 0)
                        {
                            paragraph.Inlines.Add(new Model.Break());
                            this.CurrentState.IsAfterBlock = false;
                        }
                    }
                }
            }

            this.PushState();

            foreach (var child in node.Children())
            {
                this.ProcessNode(child);
            }

            // IsAfterParagraph is copied back from the child frame, so a paragraph closed inside
            // this container makes the next sibling start a new one. IsAfterBlock is set only from
            // this node's own type.
            bool isAfterParagraph = this.CurrentState.IsAfterParagraph;
            this.PopState();
            this.CurrentState.IsAfterParagraph = isAfterParagraph;
            this.CurrentState.IsAfterBlock = NodeIsBlockElement(node);
        }

        /// <summary>
        /// Builds or extends list definitions for ul, ol or any element with a list-style-type,
        /// then processes only li and nested list children, each in its own state frame with
        /// shouldAddToList set. Whitespace text and other children between items are skipped.
        /// </summary>
        private void ProcessListNode(INode node)
        {
            this.PushState();

            bool isCurrentListNested = false;
            // An outermost list creates a DocumentList and level flags sized to its style's
            // levels, and owns that listStack entry, which it pops on exit.
            if (this.listStack.Count == 0)
            {
                DocumentList list = this.CreateList(node);
                bool[] levels = new bool[list.Style.Levels.Count];
                this.listStack.Push(new Tuple<DocumentList, bool[]>(list, levels));
                this.listLevel = 0;
                isCurrentListNested = true;
            }
            else
            {
                // A nested list moves one level deeper in the list on top of the stack and builds
                // the level style it wants.
                Tuple<DocumentList, bool[]> currentList = this.listStack.Peek();
                this.listLevel++;
                ListLevelStyle listLevel = this.CreateListLevel(node, this.listLevel);

                // When this level is already in use with a different style, the list's style is
                // cloned into a new DocumentList with this level replaced, and that list is pushed
                // for the nested content only. Earlier items keep the original style.
                if (currentList.Item2[this.listLevel])
                {
                    // workaround, when the list is not returned to level 0 after an special style list (ex.: and img nested inside a list and a some other style inside that image)
                    if (!listLevel.Equals(currentList.Item1.Style.Levels[this.listLevel]))
                    {
                        DocumentList nestedList = new DocumentList(new ListStyle(currentList.Item1.Style), this.document);
                        bool[] nestedLevels = (bool[])currentList.Item2.Clone();
                        nestedLevels[this.listLevel] = true;
                        nestedList.Style.Levels[this.listLevel] = listLevel;
                        this.listStack.Push(new Tuple<DocumentList, bool[]>(nestedList, nestedLevels));
                        isCurrentListNested = true;
                    }
                }
                else
                {
                    // The first use of a level overwrites it in the shared list's style if it
                    // differs, then marks it used.
                    if (!listLevel.Equals(currentList.Item1.Style.Levels[this.listLevel]))
                    {
                        currentList.Item1.Style.Levels[this.listLevel] = listLevel;
                    }
                    currentList.Item2[this.listLevel] = true;
                }
            }

            foreach (var child in node.Children())
            {
                if (NodeIsListItem(child) || NodeIsList(child))
                {
                    this.PushState();
                    this.shouldAddToList = true;
                    this.ProcessNode(child);
                    this.PopState();
                }
            }

            // Exiting marks the state as after a paragraph so following content opens a new
            // paragraph. The level steps back, the list is popped only if this call pushed it, and
            // shouldAddToList is cleared so no later paragraph joins by mistake.
            this.PopState();
            this.CurrentState.IsAfterParagraph = true;
            this.listLevel--;
            if (isCurrentListNested)
            {
                this.listStack.Pop();
            }

            this.shouldAddToList = false;
        }

        /// <summary>
        /// A list-style-type that resolves, looked up without inheritance, decides the format, and
        /// its converted value is returned even when that is null. Only without it do ol and ul
        /// fall back to Decimal and Bullet. Any other element gives null and is not treated as a
        /// list.
        /// </summary>
        private static ListNumberingFormat? GetNodeNumberingFormat(StyleEvaluator styleEvaluator, INode node)
        {
            PropertyEvaluationResult result;
            if (styleEvaluator.EvaluatePropertyValue(node, "list-style-type", false, out result))
            {
                return HtmlHelper.StringToListNumberingFormat(result.Value.ToString());
            }

            if ((GetNodeType(node) & DocumentNodeType.OrderedList) == DocumentNodeType.OrderedList)
            {
                return ListNumberingFormat.Decimal;
            }
            if ((GetNodeType(node) & DocumentNodeType.UnorderedList) == DocumentNodeType.UnorderedList)
            {
                return ListNumberingFormat.Bullet;
            }

            return null;
        }

        /// <summary>
        /// Builds one level's style. The start attribute sets the first number when it parses as an
        /// int and defaults to 1, and the format comes from GetNodeNumberingFormat, which must have
        /// a value here.
        /// </summary>
        private ListLevelStyle CreateListLevel(INode node, int level)
        {
            ListLevelStyle listLevel = new ListLevelStyle();

            int startIndex = 1;
            if (node.HasAttributes())
            {
                var startIndexAttr = node.GetAttributeValue("start");
                int temp;
                if (int.TryParse(startIndexAttr, out temp))
                {
                    startIndex = temp;
                }
            }
            listLevel.StartingIndex = startIndex;
            listLevel.NumberingFormat = GetNodeNumberingFormat(this.styleEvaluator, node).Value;
            // Indent grows by 24 per level: level 0 gives 48, level 2 gives 96.
            listLevel.Indent = 48 + level * 24;

            // Bullets use the default first-level bullet symbol in the Symbol font. Numbered
            // levels use the text "{" + level + "}.", so level 1 gives "{1}.".
            if (listLevel.NumberingFormat == ListNumberingFormat.Bullet)
            {
                listLevel.LevelText = DefaultListStyles.FirstLevelBulletSymbol;
                listLevel.FontFamily = new System.Windows.Media.FontFamily("Symbol");
            }
            else
            {
                listLevel.LevelText = "{" + level + "}.";
            }
            return listLevel;
        }

        /// <summary>
        /// Starts from a copy of the default bulleted or numbered list style and replaces level 0
        /// with one built from this node.
        /// </summary>
        private DocumentList CreateList(INode node)
        {
            var listType = GetNodeNumberingFormat(this.styleEvaluator, node).Value;
            
            DocumentList list;
            if (listType == ListNumberingFormat.Bullet)
            {
                list = new DocumentList(new ListStyle(DefaultListStyles.Bulleted), this.document);
            }
            else 
            { 
                list = new DocumentList(new ListStyle(DefaultListStyles.Numbered), this.document);
            }

            list.Style.Levels[0] = this.CreateListLevel(node, 0);
            return list;
        }        

        /// <summary>
        /// Adds a new paragraph for the node. If the current block is an empty paragraph, it is
        /// removed first, and when that paragraph belonged to a list the new one takes its place in
        /// the list. This lets &lt;li&gt;&lt;p&gt;text&lt;/p&gt;&lt;/li&gt; yield one list
        /// paragraph, not an empty item followed by a plain paragraph.
        /// </summary>
        private void OpenParagraph(INode node)
        {
            Paragraph currentParagraph = this.CurrentBlock as Paragraph;

            bool addNewParagraphToList = false;
            // Setting shouldAddToList makes CreateParagraphFromNode add the new paragraph to the
            // list at the current level.
            if (currentParagraph != null && currentParagraph.Inlines.Count == 0)
            {
                if (currentParagraph.IsInList)
                {
                    this.shouldAddToList = true;
                    addNewParagraphToList = true;
                }
                currentParagraph.Remove();
            }

            Paragraph paragraph = this.CreateParagraphFromNode(node);
            if (currentParagraph != null)
            {
                // The new paragraph takes the removed paragraph's properties, but keeps its own
                // list id and level. It also keeps its own style name, unless the removed
                // paragraph had a style other than NormalWeb.
                if (addNewParagraphToList)
                {
                    int listId = paragraph.ListId;
                    int listLevel = paragraph.ListLevel;
                    string paragraphStyleName = paragraph.StyleName;

                    paragraph.CopyPropertiesFrom(currentParagraph);

                    if (currentParagraph.StyleName != RadDocumentDefaultStyles.NormalWebStyleName)
                    {
                        paragraphStyleName = currentParagraph.StyleName;
                    }

                    paragraph.ListId = listId;
                    paragraph.ListLevel = listLevel;
                    paragraph.StyleName = paragraphStyleName;
                }
            }
            // Clearing both flags lets the following content append to this paragraph.
            this.AddBlock(paragraph);
            this.CurrentState.IsAfterParagraph = false;
            this.CurrentState.IsAfterBlock = false;
        }

        /// <summary>
        /// Opens a paragraph for the node and processes its children. Comment markers delimit
        /// serialized UI containers: children between a start and an end marker are collected as
        /// HTML text and not processed. After the loop the state marks the paragraph as closed.
        /// </summary>
        private void ProcessParagraphNode(INode node)
        {
            this.OpenParagraph(node);

            bool commentFound = false;
            string propertiesString = null;
            StringBuilder contentBuilder = new StringBuilder();

            foreach (var child in node.Children())
            {
                // Only comments are checked for markers; a comment that is not a marker is
                // ignored.
                if (child.NodeType == NodeType.COMMENT_NODE)
                {
                    // The rest of the start marker comment holds the serialized container, kept
                    // until the matching end marker arrives.
                    if (child.NodeValue.StartsWith(HtmlFormatProvider.INLINE_UI_CONTAINER_START_MARKER))
                    {
                        commentFound = true;
                        propertiesString = child.NodeValue.Substring(HtmlFormatProvider.INLINE_UI_CONTAINER_START_MARKER.Length);
                    }
                    else if (child.NodeValue == HtmlFormatProvider.INLINE_UI_CONTAINER_END_MARKER)
                    {
                        // At the end marker, the collected content and the properties go to the
                        // importing event along with the target paragraph. The handler can mark
                        // the event handled to supply the container itself.
                        string content = contentBuilder.ToString();
                        Paragraph paragraph = this.GetParagraphForContent(child);

                        var args = new InlineUIContainerImportingEventArgs(propertiesString, content, paragraph);
                        this.importSettings.OnInlineUIContainerImporting(args);

                        if (!args.Handled)
                        {
                            // Unhandled containers are deserialized from the properties string. If
                            // deserialization throws, the exception is swallowed: nothing is added
                            // and the imported event is not raised.
                            try
                            {
                                var importedUICon = UIXamlSerializer.Deserialize<InlineUIContainer>(propertiesString);
                                paragraph.Inlines.Add(importedUICon);
                                this.importSettings.OnInlineUIContainerImported(new InlineUIContainerImportedEventArgs(propertiesString, content, importedUICon));
                            }
                            catch
                            {
                            }
                        }

                        // reset the variables
                        commentFound = false;
                        propertiesString = null;
                        contentBuilder.Clear();
                    }
                    else if (child.NodeValue.StartsWith(HtmlFormatProvider.FLOATING_UI_CONTAINER_START_MARKER))
                    {
                        // Floating containers follow the same marker protocol as inline ones, with
                        // their own markers and events.
                        commentFound = true;
                        propertiesString = child.NodeValue.Substring(HtmlFormatProvider.FLOATING_UI_CONTAINER_START_MARKER.Length);
                    }
                    else if (child.NodeValue == HtmlFormatProvider.FLOATING_UI_CONTAINER_END_MARKER)
                    {
                        string content = contentBuilder.ToString();
                        Paragraph paragraph = this.GetParagraphForContent(child);

                        var args = new FloatingUIContainerImportingEventArgs(propertiesString, content, paragraph);
                        this.importSettings.OnFloatingUIContainerImporting(args);

                        if (!args.Handled)
                        {
                            try
                            {
                                var importedUICon = UIXamlSerializer.Deserialize<FloatingUIContainer>(propertiesString);
                                paragraph.Inlines.Add(importedUICon);
                                this.importSettings.OnFloatingUIContainerImported(new FloatingUIContainerImportedEventArgs(propertiesString, content, importedUICon));
                            }
                            catch
                            {
                            }
                        }

                        // reset the variables
                        commentFound = false;
                        propertiesString = null;
                        contentBuilder.Clear();
                    }
                }
                else if (commentFound)
                {
                    // Between markers, children are written as HTML text into the builder and not
                    // turned into document content.
                    child.ToString(contentBuilder);
                }   
                else
                {
                    this.ProcessNode(child);
                }
            }

            // Marks the paragraph as closed, so later siblings in the same container open a new
            // paragraph.
            this.CurrentState.IsAfterParagraph = true;
            this.CurrentState.IsAfterBlock = false;
        }

        /// <summary>
        /// Returns the open paragraph at the end of the current container, or opens one when the
        /// last block is not a paragraph (for example a table) or the last paragraph has been
        /// closed. The recursive call ends after one step, because OpenParagraph leaves a paragraph
        /// last and clears IsAfterParagraph.
        /// </summary>
        private Paragraph GetParagraphForContent(INode currentNode)
        {
            if (!(this.CurrentBlock is Paragraph) || this.CurrentState.IsAfterParagraph)
            {
                this.OpenParagraph(currentNode);
                return this.GetParagraphForContent(currentNode);
            }
            else
            {
                return (Paragraph)this.CurrentBlock;
            }
        }

        /// <summary>
        /// Adds a leaf to the paragraph returned by GetParagraphForContent: a break for br or just
        /// after a block, then an image, or a span for non-empty text whose parent can hold text.
        /// </summary>
        private void ProcessContentNode(INode node)
        {
            HtmlDocumentImporterState currentState = this.CurrentState;
            Paragraph paragraph = this.GetParagraphForContent(node);

            // A text node right after a block element first gets a break and clears the flag, so
            // "<div>a</div>b" puts "b" on a new line.
            if (NodeIsLineBreak(node) || currentState.IsAfterBlock)
            {
                paragraph.Inlines.Add(new Model.Break());
                currentState.IsAfterBlock = false;
            }

            if (NodeIsImage(node))
            {
                ImageInline image = this.CreateImageInlineFromNode(node);
                paragraph.Inlines.Add(image);
            }
            else if (NodeCanContainText(node.ParentNode) && !string.IsNullOrEmpty(node.NodeValue))
            {
                Span span = this.CreateSpanFromTextNode(node, paragraph);
                paragraph.Inlines.Add(span);
            }
        }        

        /// <summary>
        /// The table is added before its styles are applied and its rows built. A table with no
        /// rows gets one row with one cell holding an empty paragraph, so the result is never
        /// empty.
        /// </summary>
        private void ProcessTableNode(INode node)
        {
            Table table = new Table();
            this.AddBlock(table);
            this.ApplyTableStyling(table, node);

            foreach (INode row in node.Children())
            {
                this.ProcessTableRow(table, row);
            }

            if (table.Rows.Count == 0)
            {
                TableRow newTableRow = new TableRow();
                table.Rows.Add(newTableRow);
                TableCell newTableCell = new TableCell();
                newTableRow.Cells.Add(newTableCell);
                newTableCell.Blocks.Add(new Paragraph());
            }

            // Row spans can only be checked after every row exists.
            this.ValidateTable(table);
        }

        /// <summary>
        /// A tr becomes a row. Any other node, such as tbody, thead, tfoot or whitespace text, is
        /// walked through so its rows are added to this same table. Each node still pushes and pops
        /// its styles.
        /// </summary>
        private void ProcessTableRow(Table table, INode node)
        {
            this.styleEvaluator.PushNewNodeBegin(node);
            this.PushPredefinedStyleNode(node);
            this.styleEvaluator.PushNodeStyle(node);

            if (NodeIsTableRow(node))
            {
                TableRow row = new TableRow();
                table.Rows.Add(row);

                this.ApplyTableRowStyling(row, node);

                foreach (INode cell in node.Children())
                {
                    this.ProcessTableCell(row, cell);
                }

                // An empty row gets one cell with an empty paragraph.
                if (row.Cells.Count == 0)
                {
                    TableCell newTableCell = new TableCell();
                    row.Cells.Add(newTableCell);
                    newTableCell.Blocks.Add(new Paragraph());
                }
            }
            else
            {
                foreach (INode child in node.Children())
                {
                    this.ProcessTableRow(table, child);
                }
            }

            this.styleEvaluator.Pop();
        }

        /// <summary>
        /// td and th become cells, and anything else is walked through. Cell content goes through
        /// ProcessNode in a new state frame whose container is the cell, so blocks land in the cell
        /// and PopState restores the outer container.
        /// </summary>
        private void ProcessTableCell(TableRow row, INode node)
        {
            this.styleEvaluator.PushNewNodeBegin(node);
            this.PushPredefinedStyleNode(node);
            this.styleEvaluator.PushNodeStyle(node);

            if (NodeIsTableCell(node))
            {
                TableCell cell = new TableCell();
                row.Cells.Add(cell);

                string columnSpanValue = node.GetAttributeValue("colspan");
                string rowSpanValue = node.GetAttributeValue("rowspan");
                int rowSpan;
                // rowspan and colspan apply only when they parse as ints. ValidateTable later
                // trims row spans that go past the table.
                if (int.TryParse(rowSpanValue, out rowSpan))
                {
                    cell.RowSpan = rowSpan;
                }

                int columnSpan;
                if (int.TryParse(columnSpanValue, out columnSpan))
                {
                    cell.ColumnSpan = columnSpan;
                }

                this.ApplyTableCellStyling(cell, node);

                this.PushState();
                this.CurrentState.Container = cell;
                foreach (INode child in node.Children())
                {
                    this.ProcessNode(child);
                }

                this.PopState();
            }
            else
            {
                foreach (INode child in node.Children())
                {
                    this.ProcessTableCell(row, child);
                }
            }

            this.styleEvaluator.Pop();
        }

        /// <summary>
        /// Reads one border side from "border-&lt;side&gt;-width", "-style" and "-color", starting
        /// from the given defaults.
        /// </summary>
        private Border ReadBorder(INode node, string side, double defaultBorderWidth, BorderStyle defaultStyle, System.Windows.Media.Color defaultColor)
        {
            PropertyEvaluationResult result;

            double thickness = defaultBorderWidth;
            if (this.styleEvaluator.EvaluatePropertyValue(node, "border-" + side + "-width", false, out result))
            {
                thickness = result.ValueAsDouble;
            }

            BorderStyle style = defaultStyle;
            // An explicit style replaces the default, and HtmlHelper then adjusts the thickness
            // for that style. A style string it cannot convert leaves both unchanged.
            if (this.styleEvaluator.EvaluatePropertyValue(node, "border-" + side + "-style", false, out result))
            {
                BorderStyle? ret = HtmlDocumentImporter.ConvertToBorderStyle(result.Value);
                if (ret.HasValue)
                {
                    style = ret.Value;
                    thickness = HtmlHelper.ThicknesstoTo3DBorder(style, thickness);
                }
            }
            else if (thickness > defaultBorderWidth)
            {
                style = BorderStyle.Single;
            }

            System.Windows.Media.Color color = defaultColor;
            // A color is accepted as either a WPF color or a System.Drawing color converted to
            // WPF; any other value keeps the default.
            if (this.styleEvaluator.EvaluatePropertyValue(node, "border-" + side + "-color", false, out result))
            {
                if (result.Value is System.Windows.Media.Color)
                {
                    color = (System.Windows.Media.Color)result.Value;
                }
                else if (result.Value is System.Drawing.Color)
                {
                    color = HtmlHelper.ToSystemWindowsMediaColor((System.Drawing.Color)result.Value);
                }
            }

            return new Border((float)thickness, style, color);
        }

        /// <summary>
        /// Table borders read six sides: the outer four plus the inside horizontal and vertical
        /// lines, each defaulting to the model's default table border.
        /// </summary>
        private TableBorders ReadTableBorders(INode node)
        {
            return new TableBorders(
                this.ReadBorder(node, "left", Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Color),
                this.ReadBorder(node, "top", Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Color),
                this.ReadBorder(node, "right", Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Color),
                this.ReadBorder(node, "bottom", Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Color),
                this.ReadBorder(node, "insidehorizontal", Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Color),
                this.ReadBorder(node, "insidevertical", Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableBorders.DefaultBorder.Color));
        }

        /// <summary>
        /// Cell borders read only the four outer sides, with the default cell border as the
        /// fallback.
        /// </summary>
        private TableCellBorders ReadTableCellBorders(INode node)
        {
            return new TableCellBorders(
                this.ReadBorder(node, "left", Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Color),
                this.ReadBorder(node, "top", Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Color),
                this.ReadBorder(node, "right", Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Color),
                this.ReadBorder(node, "bottom", Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Thickness, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Style, Telerik.Windows.Documents.Model.TableCellBorders.DefaultBorder.Color));
        }

        /// <summary>
        /// Each side defaults to 0 and takes the evaluated value as an int when it resolves.
        /// </summary>
        private Padding ReadTableCellPadding(INode node)
        {
            Padding padding = new Padding(0);

            PropertyEvaluationResult result;
            if (this.styleEvaluator.EvaluatePropertyValue(node, "padding-left", false, out result))
            {
                padding.Left = result.ValueAsInt;
            }
            if (this.styleEvaluator.EvaluatePropertyValue(node, "padding-top", false, out result))
            {
                padding.Top = result.ValueAsInt;
            }
            if (this.styleEvaluator.EvaluatePropertyValue(node, "padding-right", false, out result))
            {
                padding.Right = result.ValueAsInt;
            }
            if (this.styleEvaluator.EvaluatePropertyValue(node, "padding-bottom", false, out result))
            {
                padding.Bottom = result.ValueAsInt;
            }

            return padding;
        }

        /// <summary>
        /// Shortens row spans that would reach past the last row. For example, with 3 rows, a cell
        /// in row index 1 with rowspan 4 checks 1+4=5&gt;3 and becomes 3, then 1+3=4&gt;3 and
        /// becomes 2, then stops at 1+2=3. The cell now covers rows 1 and 2.
        /// </summary>
        private void ValidateTable(Table table)
        {
            int rowCount = table.Rows.Count;

            LinkedList<TableCell> cellsWithRSpan = new LinkedList<TableCell>();

            foreach (TableRow row in table.Rows)
                foreach (TableCell cell in row.Cells)
                {
                    if (cell.RowSpan > 0)
                    {
                        cellsWithRSpan.AddFirst(cell);
                    }
                }
            // Child indexes are refreshed first so that cell.Parent.ChildIndex gives each row's
            // position in the loop below.
            table.UpdateChildIndexes();

            foreach (var cell in cellsWithRSpan)
            {
                for (int indexOutOfRange = cell.Parent.ChildIndex + cell.RowSpan;
                    indexOutOfRange > rowCount && cell.RowSpan > 1;
                    indexOutOfRange = cell.Parent.ChildIndex + cell.RowSpan)
                {
                    cell.RowSpan -= 1;
                }
            }
        }

        /// <summary>
        /// Applies table-level settings: right-to-left only from the dir attribute, then width,
        /// background, cell spacing, layout mode, indent from margin-left, and borders.
        /// </summary>
        internal void ApplyTableStyling(Table table, INode node)
        {
            if (!string.IsNullOrEmpty(node.GetAttributeValue("dir")) && node.GetAttributeValue("dir").ToLower() == "rtl")
            {
                table.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }

            PropertyEvaluationResult result;

            if (this.styleEvaluator.EvaluateNumericPropertyValue(node, "width", 1, false, out result))
            {
                var width = result.ValueAsDouble;
                // A percent result is multiplied by 100 before being stored, so 0.5 becomes a 50
                // percent preferred width. Other units give a fixed width.
                if (result.Unit == Unit.Percent)
                {
                    width = width * 100;
                    table.PreferredWidth = new TableWidthUnit(TableWidthUnitType.Percent, (float)width);
                }
                else
                {
                    table.PreferredWidth = new TableWidthUnit(TableWidthUnitType.Fixed, (float)width);
                }
            }

            if (this.styleEvaluator.EvaluatePropertyValue(node, "background-color", true, out result))
            {
                table.Background = result.ValueAsColor;
            }

            if (this.styleEvaluator.EvaluatePropertyValue(node, "border-spacing", true, out result))
            {
                table.CellSpacing = result.ValueAsDouble;
            }

            // Only "auto" and "fixed" change the layout mode; other values leave the table's
            // default.
            if (this.styleEvaluator.EvaluatePropertyValue(node, "table-layout", false, out result))
            {
                string value = result.Value.ToString();
                if (value == "auto")
                {
                    table.LayoutMode = TableLayoutMode.AutoFit;
                }
                else if (value == "fixed")
                {
                    table.LayoutMode = TableLayoutMode.Fixed;
                }
            }

            if (this.styleEvaluator.EvaluatePropertyValue(node, "margin-left", true, out result))
            {
                table.TableIndent = result.ValueAsDouble;
            }

            table.Borders = this.ReadTableBorders(node);
        }

        /// <summary>
        /// Sets the row height only for positive values, so a zero or negative height leaves the
        /// row's default.
        /// </summary>
        internal void ApplyTableRowStyling(TableRow row, INode node)
        {
            PropertyEvaluationResult result;
            
            if (this.styleEvaluator.EvaluatePropertyValue(node, "height", false, out result))
            {
                var height = result.ValueAsDouble;
                if (height > 0)
                {
                    row.Height = result.ValueAsDouble;
                }
            }
        }

        /// <summary>
        /// Applies cell background, width, vertical alignment, borders and padding. Width follows
        /// the same percent rule as ApplyTableStyling.
        /// </summary>
        internal void ApplyTableCellStyling(TableCell cell, INode node)
        {
            PropertyEvaluationResult result;

            if (this.styleEvaluator.EvaluatePropertyValue(node, "background-color", true, out result))
            {
                cell.Background = result.ValueAsColor;
            }

            if (this.styleEvaluator.EvaluateNumericPropertyValue(node, "width", 1, false, out result))
            {
                var width = result.ValueAsDouble;
                if (result.Unit == Unit.Percent)
                {
                    width = width * 100;
                    cell.PreferredWidth = new TableWidthUnit(TableWidthUnitType.Percent, (float)width);
                }
                else
                {
                    cell.PreferredWidth = new TableWidthUnit(TableWidthUnitType.Fixed, (float)width);
                }
            }

            // The valign attribute is read first, and a CSS vertical-align that converts then
            // overrides it; values that do not convert are ignored.
            string valignAttribute = node.GetAttributeValue("valign");
            var verticalAlignment = HtmlHelper.StringToVerticalAlignment(valignAttribute);

            if (verticalAlignment.HasValue)
            {
                cell.VerticalAlignment = verticalAlignment.Value;
            }

            if (this.styleEvaluator.EvaluatePropertyValue(node, "vertical-align", true, out result))
            {
                verticalAlignment = HtmlHelper.StringToVerticalAlignment(result.Value as string);
                if (verticalAlignment.HasValue)
                {
                    cell.VerticalAlignment = verticalAlignment.Value;
                }
            }

            cell.Borders = this.ReadTableCellBorders(node);
            cell.Padding = this.ReadTableCellPadding(node);
        }

        /// <summary>
        /// Pushes a style bag for tags that imply formatting (links, bold, italic, underline,
        /// headings, font, sub, sup, strike, th). Tags with no match return false and push nothing.
        /// It must run between PushNewNodeBegin and PushNodeStyle, so the node's own CSS is pushed
        /// after these defaults.
        /// </summary>
        internal bool PushPredefinedStyleNode(INode spanNode)
        {
            // Only links with an href get the underline and blue color; an anchor without one
            // pushes nothing.
            if (string.CompareOrdinal(spanNode.NodeName, "a") == 0)
            {
                if (spanNode.GetAttributeValue("href") != null)
                {
                    ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                    StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("text-decoration", UnderlineTypes.Line);
                    bagCurrNode.AddPropertyDeclaration(declaration);
                    declaration = new StyleClassPropertyDeclaration("color", System.Drawing.Color.Blue);
                    bagCurrNode.AddPropertyDeclaration(declaration);

                    this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
                }
            }
            else if (string.CompareOrdinal(spanNode.NodeName, "b") == 0 || string.CompareOrdinal(spanNode.NodeName, "strong") == 0)
            {
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("font-weight", FontWeights.Bold);
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }
            else if (string.CompareOrdinal(spanNode.NodeName, "i") == 0 || string.CompareOrdinal(spanNode.NodeName, "em") == 0)
            {
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("font-style", FontStyles.Italic);
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }
            else if (string.CompareOrdinal(spanNode.NodeName, "u") == 0)
            {
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("text-decoration-underline", UnderlineTypes.Line);
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }
            else if (!this.importSettings.UseHtmlHeadingStyles && string.CompareOrdinal(spanNode.NodeName, "h1") == 0)
            {
                this.PushHeaderFontStyle(spanNode, 32);
            }
            else if (!this.importSettings.UseHtmlHeadingStyles && string.CompareOrdinal(spanNode.NodeName, "h2") == 0)
            {
                this.PushHeaderFontStyle(spanNode, 24);
            }
            else if (!this.importSettings.UseHtmlHeadingStyles && string.CompareOrdinal(spanNode.NodeName, "h3") == 0)
            {
                this.PushHeaderFontStyle(spanNode, 19);
            }
            else if (!this.importSettings.UseHtmlHeadingStyles && string.CompareOrdinal(spanNode.NodeName, "h4") == 0)
            {
                this.PushHeaderFontStyle(spanNode, 16);
            }
            else if (!this.importSettings.UseHtmlHeadingStyles && string.CompareOrdinal(spanNode.NodeName, "h5") == 0)
            {
                this.PushHeaderFontStyle(spanNode, 13);
            }
            else if (!this.importSettings.UseHtmlHeadingStyles && string.CompareOrdinal(spanNode.NodeName, "h6") == 0)
            {
                this.PushHeaderFontStyle(spanNode, 11);
            }
            else if (string.CompareOrdinal(spanNode.NodeName, "font") == 0)
            {
                // Turns the font tag's size, face and color attributes into CSS declarations in
                // one bag.
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);

                if (spanNode.GetAttributeValue("size") != null)
                {
                    string fontSizeString = spanNode.GetAttributeValue("size");
                    // Signed sizes are relative to FontTagDefaultSize and clamped by
                    // GetCssRelativeFontSize: "+2" gives index 4 ("large"), and "-1" gives index 1
                    // ("x-small").
                    if (fontSizeString.StartsWith("+"))
                    {
                        int increasedAmount;
                        if (int.TryParse(fontSizeString.Substring(1), out increasedAmount))
                        {
                            bagCurrNode.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-size", this.GetCssRelativeFontSize(FontTagDefaultSize + increasedAmount)));
                        }
                    }
                    else if (fontSizeString.StartsWith("-"))
                    {
                        int decreasedAmount;
                        if (int.TryParse(fontSizeString.Substring(1), out decreasedAmount))
                        {
                            bagCurrNode.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-size", this.GetCssRelativeFontSize(FontTagDefaultSize - decreasedAmount)));
                        }
                    }
                    else
                    {
                        // Unsigned sizes are 1-based and clamped to the keyword range: "3" gives
                        // index 2 ("small"), "9" gives 6, and "0" gives 0.
                        int fontSize;
                        if (int.TryParse(fontSizeString, out fontSize))
                        {
                            fontSize--;
                            fontSize = Math.Max(0, Math.Min(CssRelativeFontSizes.Length - 1, fontSize));

                            bagCurrNode.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-size", this.GetCssRelativeFontSize(fontSize)));
                        }
                    }
                }

                if (spanNode.GetAttributeValue("face") != null)
                {
                    bagCurrNode.AddPropertyDeclaration(new StyleClassPropertyDeclaration("font-family", spanNode.GetAttributeValue("face")));
                }

                if (spanNode.GetAttributeValue("color") != null)
                {
                    // A leading "#" marks the color as hex before conversion; other values are
                    // converted as they are.
                    PropertyValue color = new PropertyValue();
                    color.Value = spanNode.GetAttributeValue("color");
                    if (color.Value.StartsWith("#"))
                    {
                        color.Type = PropertyValueType.Hex;
                    }
                    bagCurrNode.AddPropertyDeclaration(new StyleClassPropertyDeclaration("color", color.ToColor()));
                }

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }
            else if (string.CompareOrdinal(spanNode.NodeName, "sub") == 0)
            {
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("vertical-align", Model.BaselineAlignment.Subscript);
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }

            else if (string.CompareOrdinal(spanNode.NodeName, "sup") == 0)
            {
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("vertical-align", Model.BaselineAlignment.Superscript);
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }
            else if ((string.CompareOrdinal(spanNode.NodeName, "s") == 0) || (string.CompareOrdinal(spanNode.NodeName, "strike") == 0))
            {
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("text-decoration-strikethrough", "line-through");
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }
            else if (string.CompareOrdinal(spanNode.NodeName, "th") == 0)
            {
                // Header cells are bolded like b and strong.
                ElementStyleBag bagCurrNode = new ElementStyleBag(spanNode);
                StyleClassPropertyDeclaration declaration = new StyleClassPropertyDeclaration("font-weight", FontWeights.Bold);
                bagCurrNode.AddPropertyDeclaration(declaration);

                this.styleEvaluator.PushStyleNodeValue(bagCurrNode);
            }  
            else
            {
                return false;
            }

            return true;
        }
    }
}
