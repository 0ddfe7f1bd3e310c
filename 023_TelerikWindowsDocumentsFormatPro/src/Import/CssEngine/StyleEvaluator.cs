using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// Works out the style properties of the elements that the importer walks. The importer pushes each element
    /// as it enters it (PushNewNodeBegin), gives it the properties it sets itself for tags such as b and font
    /// (PushStyleNodeValue), lets the style sheets and the element's style attribute add theirs (PushNodeStyle),
    /// and pops it when it leaves. Later properties win over earlier ones, !important ones over the others;
    /// the rules that match an element come in the order of their specificity, then of the style sheet, and its
    /// style attribute after them. Selectors are matched as elements are pushed: each element keeps the parts
    /// of selectors that it matched (MatchedSelectorIndex), and the next part is looked for in its descendants,
    /// or in its children for a child selector.
    /// </summary>
    internal partial class StyleEvaluator
    {
        private const double DefaultFontSize = 16;
        private static readonly string[] FontSizeKeywords = { "xx-small", "x-small", "small", "medium", "large", "x-large", "xx-large" };
        private static readonly double[] FontSizeKeywordSizes = { 10.0, 13.0, 16.0, 18.0, 24.0, 30.0, 36.0 };
        private static readonly HashSet<string> FontProperties = new HashSet<string> { "font-family", "font-size" };

        private readonly bool useDefaultStylesheetForFontProperties;
        private readonly List<RuleSet> ruleSets = new List<RuleSet>();
        private readonly List<SelectorEntry> selectors = new List<SelectorEntry>();
        private readonly List<NodeFrame> frames = new List<NodeFrame>();
        private readonly CssDeclarationCollection defaultStylesheet;

        public StyleEvaluator(bool useDefaultStylesheetForFontProperties)
        {
            this.useDefaultStylesheetForFontProperties = useDefaultStylesheetForFontProperties;
            // The browsers' defaults: a serif font of medium size.
            this.defaultStylesheet = new CssDeclarationCollection(Parser.ParseDeclarations("font-family: 'Times New Roman'; font-size: 16px"));
        }

        public IList<RuleSet> RuleSets
        {
            get { return this.ruleSets; }
        }

        public void RegisterRuleSet(RuleSet ruleSet)
        {
            this.ruleSets.Add(ruleSet);
            foreach (Selector selector in ruleSet.Selectors)
            {
                this.selectors.Add(new SelectorEntry(ruleSet, selector, this.selectors.Count));
            }
        }

        public void PushNewNodeBegin(INode node)
        {
            this.frames.Add(new NodeFrame(node, this.frames.Count));
        }

        public void PushStyleNodeValue(ElementStyleBag bag)
        {
            NodeFrame frame = this.FindFrame(bag.Node) ?? this.CurrentFrame;
            frame.Declarations.AddRange(bag.Declarations);
            frame.BagDeclarations.AddRange(bag.Declarations);
        }

        public void PushNodeStyle(INode node)
        {
            NodeFrame frame = this.CurrentFrame;
            if (frame == null || frame.Node != node)
            {
                return;
            }

            string align = node.NodeType == NodeType.ELEMENT_NODE ? node.GetAttributeValue("align") : null;
            if (align != null)
            {
                frame.Declarations.Add(new StyleClassPropertyDeclaration("align", align.ToLowerInvariant()));
                frame.AttributeDeclarations.Add(new StyleClassPropertyDeclaration("align", align.ToLowerInvariant()));
            }

            List<SelectorEntry> matched = this.MatchSelectors(frame);
            foreach (SelectorEntry entry in matched.OrderBy(e => e.Specificity).ThenBy(e => e.Index))
            {
                frame.MatchedEntries.Add(entry);
                foreach (Declaration declaration in entry.RuleSet.Declarations)
                {
                    frame.Declarations.Add(declaration);
                }
            }

            string style = node.NodeType == NodeType.ELEMENT_NODE ? node.GetAttributeValue("style") : null;
            if (!string.IsNullOrEmpty(style))
            {
                foreach (Declaration declaration in Parser.ParseDeclarations(style))
                {
                    frame.Declarations.Add(declaration);
                    frame.StyleAttributeDeclarations.Add(declaration);
                }
            }
        }

        public void Pop()
        {
            if (this.frames.Count > 0)
            {
                this.frames.RemoveAt(this.frames.Count - 1);
            }
        }

        /// <summary>
        /// The property of an element that the importer has pushed; an inheriting property that the element
        /// does not set comes from its nearest pushed ancestor that does, then from the default style sheet
        /// when the importer asks for it. False when nothing gives the property a value.
        /// </summary>
        public bool EvaluatePropertyValue(INode node, string propertyName, bool isPropertyInheriting, out PropertyEvaluationResult result)
        {
            NodeFrame frame = this.FindFrame(node);
            int index = frame == null ? -1 : this.frames.IndexOf(frame);
            StyleClassPropertyDeclarationBase declaration;
            while (index >= 0)
            {
                if (this.frames[index].Declarations.Properties.TryGetValue(propertyName, out declaration))
                {
                    result = this.ToResult(propertyName, declaration, index);
                    return result != null;
                }

                if (!isPropertyInheriting)
                {
                    break;
                }

                index--;
            }

            if (isPropertyInheriting && this.useDefaultStylesheetForFontProperties && FontProperties.Contains(propertyName) &&
                this.defaultStylesheet.Properties.TryGetValue(propertyName, out declaration))
            {
                result = this.ToResult(propertyName, declaration, -1);
                return result != null;
            }

            result = null;
            return false;
        }

        /// <summary>
        /// The property as the declarations give it, with nothing inherited; em and percentages of font sizes are
        /// taken of the medium size.
        /// </summary>
        public bool EvaluatePropertyValue(CssDeclarationCollection declarations, string propertyName, out PropertyEvaluationResult result)
        {
            StyleClassPropertyDeclarationBase declaration;
            if (declarations.Properties.TryGetValue(propertyName, out declaration))
            {
                result = this.ToResult(propertyName, declaration, -1);
                return result != null;
            }

            result = null;
            return false;
        }

        /// <summary>
        /// As EvaluatePropertyValue, for a property that must be a number: a percentage is taken of
        /// percentageBase (with 1, 50% gives 0.5); a value that is no number gives false.
        /// </summary>
        public bool EvaluateNumericPropertyValue(INode node, string propertyName, double percentageBase, bool isPropertyInheriting, out PropertyEvaluationResult result)
        {
            if (!this.EvaluatePropertyValue(node, propertyName, isPropertyInheriting, out result))
            {
                return false;
            }

            if (!(result.Value is double))
            {
                result = null;
                return false;
            }

            if (result.Unit == Unit.Percent)
            {
                result.Value = (double)result.Value * percentageBase;
            }

            return true;
        }

        private NodeFrame CurrentFrame
        {
            get { return this.frames.Count > 0 ? this.frames[this.frames.Count - 1] : null; }
        }

        private NodeFrame FindFrame(INode node)
        {
            for (int i = this.frames.Count - 1; i >= 0; i--)
            {
                if (this.frames[i].Node == node)
                {
                    return this.frames[i];
                }
            }

            return null;
        }

        private List<SelectorEntry> MatchSelectors(NodeFrame frame)
        {
            List<SelectorEntry> matched = new List<SelectorEntry>();
            if (frame.Node.NodeType != NodeType.ELEMENT_NODE)
            {
                return matched;
            }

            // Selectors starting at this element.
            foreach (SelectorEntry entry in this.selectors)
            {
                this.TryMatchStep(frame, entry, 0, matched);
            }

            // Selectors whose earlier parts matched ancestors.
            for (int i = 0; i < this.frames.Count - 1; i++)
            {
                NodeFrame ancestor = this.frames[i];
                foreach (MatchedSelectorIndex partial in ancestor.MatchedParts)
                {
                    SelectorEntry entry = this.selectors[partial.SelectorIndex];
                    int next = partial.PartIndex + 1;
                    if (entry.Steps[next].IsChild && partial.DepthIndex != frame.Depth - 1)
                    {
                        continue;
                    }

                    this.TryMatchStep(frame, entry, next, matched);
                }
            }

            return matched;
        }

        private void TryMatchStep(NodeFrame frame, SelectorEntry entry, int step, List<SelectorEntry> matched)
        {
            if (!Matches(entry.Steps[step].Part, frame.Node))
            {
                return;
            }

            if (step == entry.Steps.Count - 1)
            {
                if (!matched.Contains(entry))
                {
                    matched.Add(entry);
                }
            }
            else
            {
                frame.MatchedParts.Add(new MatchedSelectorIndex(frame.Depth, entry.Index, step));
            }
        }

        private static bool Matches(SelectorPart part, INode node)
        {
            if (part.ElementName != null && !string.Equals(part.ElementName, node.NodeName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (part.Id != null && part.Id != node.GetAttributeValue("id"))
            {
                return false;
            }

            if (part.Classes.Count > 0)
            {
                string[] classes = (node.GetAttributeValue("class") ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (part.Classes.Any(c => Array.IndexOf(classes, c) < 0))
                {
                    return false;
                }
            }

            return true;
        }

        private PropertyEvaluationResult ToResult(string propertyName, StyleClassPropertyDeclarationBase declaration, int frameIndex)
        {
            EvaluatorPropertyValueBase value = declaration.PropertyValue;
            if (value == null)
            {
                return null;
            }

            EvaluatorPropertyValueParsed parsed = value as EvaluatorPropertyValueParsed;
            if (parsed == null)
            {
                return new PropertyEvaluationResult { Value = value.Value };
            }

            PropertyValue term = parsed.ParsedValue;
            if (propertyName == "font-family")
            {
                string family = declaration.Name == "font-family" ? (string)declaration.NotParsedValueString : term.Value;
                return new PropertyEvaluationResult { Value = family.Replace("\"", string.Empty) };
            }

            switch (term.Type)
            {
                case PropertyValueType.Number:
                    return this.NumberToResult(propertyName, term, frameIndex);
                case PropertyValueType.Hex:
                case PropertyValueType.Function:
                    System.Drawing.Color color = term.ToColor();
                    return new PropertyEvaluationResult { Value = color.IsEmpty ? (object)term.ToString() : color };
                case PropertyValueType.Ident:
                    if (propertyName.EndsWith("color", StringComparison.Ordinal))
                    {
                        System.Drawing.Color named = term.ToColor();
                        if (!named.IsEmpty)
                        {
                            return new PropertyEvaluationResult { Value = named };
                        }
                    }

                    return new PropertyEvaluationResult { Value = term.Value.ToLowerInvariant() };
                default:
                    return new PropertyEvaluationResult { Value = term.Value };
            }
        }

        // Lengths become device-independent pixels (a CSS pixel is one); a percentage becomes a fraction, but of
        // the parent's size for font-size; em is the element's font size, the parent's for font-size, and stays
        // a factor for line-height.
        private PropertyEvaluationResult NumberToResult(string propertyName, PropertyValue term, int frameIndex)
        {
            double number;
            if (!double.TryParse(term.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return null;
            }

            PropertyEvaluationResult result = new PropertyEvaluationResult { Unit = term.Unit };
            if (!term.Unit.HasValue)
            {
                result.Value = number;
                return result;
            }

            switch (term.Unit.Value)
            {
                case Unit.Percent:
                    result.Value = propertyName == "font-size" ? this.GetFontSize(frameIndex - 1) * number / 100 : number / 100;
                    break;
                case Unit.EM:
                case Unit.EX:
                    double factor = term.Unit.Value == Unit.EX ? number / 2 : number;
                    if (propertyName == "line-height")
                    {
                        result.Value = factor;
                    }
                    else
                    {
                        result.Value = factor * this.GetFontSize(propertyName == "font-size" ? frameIndex - 1 : frameIndex);
                    }

                    break;
                case Unit.PT:
                    result.Value = number * 96 / 72;
                    break;
                case Unit.PC:
                    result.Value = number * 16;
                    break;
                case Unit.IN:
                    result.Value = number * 96;
                    break;
                case Unit.CM:
                    result.Value = number * 96 / 2.54;
                    break;
                case Unit.MM:
                    result.Value = number * 96 / 25.4;
                    break;
                default:
                    result.Value = number;
                    break;
            }

            return result;
        }

        // The font size of the frame at the index, in device-independent pixels; the medium size above the first frame.
        private double GetFontSize(int frameIndex)
        {
            if (frameIndex < 0 || frameIndex >= this.frames.Count)
            {
                return DefaultFontSize;
            }

            PropertyEvaluationResult result;
            if (!this.EvaluatePropertyValue(this.frames[frameIndex].Node, "font-size", true, out result) || result == null)
            {
                return DefaultFontSize;
            }

            if (result.Value is double)
            {
                return (double)result.Value;
            }

            string keyword = result.Value as string;
            int keywordIndex = Array.IndexOf(FontSizeKeywords, keyword);
            if (keywordIndex >= 0)
            {
                return FontSizeKeywordSizes[keywordIndex];
            }

            if (keyword == "larger")
            {
                return this.GetFontSize(frameIndex - 1) + 3;
            }

            if (keyword == "smaller")
            {
                return this.GetFontSize(frameIndex - 1) - 3;
            }

            return DefaultFontSize;
        }

        private class NodeFrame
        {
            public NodeFrame(INode node, int depth)
            {
                this.Node = node;
                this.Depth = depth;
                this.Declarations = new CssDeclarationCollection();
                this.MatchedParts = new List<MatchedSelectorIndex>();
                this.BagDeclarations = new CssDeclarationCollection();
                this.AttributeDeclarations = new CssDeclarationCollection();
                this.MatchedEntries = new List<SelectorEntry>();
                this.StyleAttributeDeclarations = new List<Declaration>();
            }

            public INode Node { get; private set; }

            public int Depth { get; private set; }

            public CssDeclarationCollection Declarations { get; private set; }

            public List<MatchedSelectorIndex> MatchedParts { get; private set; }

            // Where the declarations came from, in the order they were added: the importer's own properties for the
            // tag, the align attribute, the rules that matched (by specificity, then order), the style attribute.
            public CssDeclarationCollection BagDeclarations { get; private set; }

            public CssDeclarationCollection AttributeDeclarations { get; private set; }

            public List<SelectorEntry> MatchedEntries { get; private set; }

            public List<Declaration> StyleAttributeDeclarations { get; private set; }
        }

        private class SelectorStep
        {
            public SelectorStep(SelectorPart part, bool isChild)
            {
                this.Part = part;
                this.IsChild = isChild;
            }

            public SelectorPart Part { get; private set; }

            // The part must be a child of the element that matched the step before, not any descendant.
            public bool IsChild { get; private set; }
        }

        private class SelectorEntry
        {
            public SelectorEntry(RuleSet ruleSet, Selector selector, int index)
            {
                this.RuleSet = ruleSet;
                this.Selector = selector;
                this.Index = index;
                this.Steps = new List<SelectorStep>();
                foreach (SelectorPart part in selector.SelectorParts)
                {
                    this.Steps.Add(new SelectorStep(part, false));
                    for (SelectorPart child = part.Child; child != null; child = child.Child)
                    {
                        this.Steps.Add(new SelectorStep(child, true));
                    }
                }

                foreach (SelectorStep step in this.Steps)
                {
                    this.Specificity += (step.Part.Id != null ? 100 : 0) + step.Part.Classes.Count * 10 + (step.Part.ElementName != null ? 1 : 0);
                }
            }

            public RuleSet RuleSet { get; private set; }

            public Selector Selector { get; private set; }

            public int Index { get; private set; }

            public List<SelectorStep> Steps { get; private set; }

            public int Specificity { get; private set; }
        }
    }
}
