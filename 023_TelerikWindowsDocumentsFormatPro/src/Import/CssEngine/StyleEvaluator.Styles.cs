using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;
using Telerik.Windows.Documents.FormatProviders.Html.Parsing.Dom;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// The style definitions that the importer made from the style sheet: the rules of a class (or of the default
    /// selectors) are registered with the style set they became. An element that a registered rule matches takes that
    /// rule's paragraph or character style, and the properties that its styles give are not set on it again locally.
    /// </summary>
    internal partial class StyleEvaluator
    {
        private readonly Dictionary<Selector, KeyValuePair<string, StyleSet>> styleSets = new Dictionary<Selector, KeyValuePair<string, StyleSet>>();

        /// <summary>
        /// Remembers that the rules with this selector were made the styles of the set, under the style name.
        /// </summary>
        public void RegisterStyleDefinition(string styleName, Selector selector, StyleSet styleSet)
        {
            this.styleSets[selector] = new KeyValuePair<string, StyleSet>(styleName, styleSet);
        }

        /// <summary>
        /// The paragraph style of the most specific registered rule that matched the current element, or null.
        /// </summary>
        public StyleDefinition GetCurrentParagraphStyle()
        {
            NodeFrame frame = this.GetNearestElementFrame();
            return frame == null ? null : this.GetMatchedStyleSets(frame).Select(set => set.ParagraphStyle).LastOrDefault(style => style != null);
        }

        /// <summary>
        /// The character style of the most specific registered rule that matched the inline element the current text
        /// is in, or null; the rules of a block element give its paragraph, not its text, a style.
        /// </summary>
        public StyleDefinition GetCurrentCharacterStyle()
        {
            NodeFrame frame = this.GetNearestElementFrame();
            if (frame == null || HtmlDocumentImporter.NodeIsBlockElement(frame.Node))
            {
                return null;
            }

            return this.GetMatchedStyleSets(frame).Select(set => set.SpanStyle).LastOrDefault(style => style != null);
        }

        /// <summary>
        /// As EvaluatePropertyValue, leaving out what the element's styles already give: the declarations of the rules
        /// registered under the names of <paramref name="styles"/>, and the importer's own properties for the tag that
        /// <paramref name="disregardedStyleBagProperties"/> names.
        /// </summary>
        public bool EvaluatePropertyValueOfElementWithStyle(INode node, string propertyName, IEnumerable<StyleDefinition> styles, bool isPropertyInheriting, out PropertyEvaluationResult result, IEnumerable<string> disregardedStyleBagProperties)
        {
            HashSet<string> styleNames = new HashSet<string>(styles.Where(style => style != null && style.Name != null).Select(style => style.Name));
            bool disregardBag = disregardedStyleBagProperties != null && disregardedStyleBagProperties.Contains(propertyName);

            NodeFrame frame = this.FindFrame(node);
            int index = frame == null ? -1 : this.frames.IndexOf(frame);
            StyleClassPropertyDeclarationBase declaration;
            while (index >= 0)
            {
                CssDeclarationCollection declarations = this.GetDeclarationsWithout(this.frames[index], styleNames, disregardBag);
                if (declarations.Properties.TryGetValue(propertyName, out declaration))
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

            result = null;
            return false;
        }

        private NodeFrame GetNearestElementFrame()
        {
            for (int i = this.frames.Count - 1; i >= 0; i--)
            {
                if (this.frames[i].Node.NodeType == NodeType.ELEMENT_NODE)
                {
                    return this.frames[i];
                }
            }

            return null;
        }

        private IEnumerable<StyleSet> GetMatchedStyleSets(NodeFrame frame)
        {
            KeyValuePair<string, StyleSet> registered;
            foreach (SelectorEntry entry in frame.MatchedEntries)
            {
                if (this.styleSets.TryGetValue(entry.Selector, out registered))
                {
                    yield return registered.Value;
                }
            }
        }

        /// <summary>
        /// The frame's declarations added again in their order, without those of the rules registered for the style
        /// names and, when asked, without the importer's own properties for the tag.
        /// </summary>
        private CssDeclarationCollection GetDeclarationsWithout(NodeFrame frame, HashSet<string> styleNames, bool disregardBag)
        {
            CssDeclarationCollection declarations = new CssDeclarationCollection();
            if (!disregardBag)
            {
                declarations.AddRange(frame.BagDeclarations);
            }

            declarations.AddRange(frame.AttributeDeclarations);

            KeyValuePair<string, StyleSet> registered;
            foreach (SelectorEntry entry in frame.MatchedEntries)
            {
                if (this.styleSets.TryGetValue(entry.Selector, out registered) && styleNames.Contains(registered.Key))
                {
                    continue;
                }

                foreach (Declaration declaration in entry.RuleSet.Declarations)
                {
                    declarations.Add(declaration);
                }
            }

            foreach (Declaration declaration in frame.StyleAttributeDeclarations)
            {
                declarations.Add(declaration);
            }

            return declarations;
        }
    }
}
