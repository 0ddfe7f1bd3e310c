/*
 * Decides whether a group of inline layout boxes starts with a character that must not have a line
 * break before it, or ends with one that must not have a line break after it. Each public check
 * first fetches the document's rule of the matching type. If there is no rule, the check returns
 * false. Otherwise it finds the span box with text at the group's start or end and tests that
 * span's edge character against the rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Layout
{
    internal class LineBreakRuleCalculator
    {
        private readonly RadDocument document;
        private readonly Paragraph associatedParagraph;

        /// <summary>
        /// Matches every span layout box whose text has at least one character; both the first and
        /// the last search share it.
        /// </summary>
        private static Func<InlineLayoutBox, bool> SpanWithTextWithAtLeastOneChar = box => box is SpanLayoutBox && ((SpanLayoutBox)box).Text.Length > 0;

        /// <summary>
        /// Only the paragraph is guarded; a null document is accepted and makes every check return
        /// false.
        /// </summary>
        public LineBreakRuleCalculator(RadDocument document, Paragraph associatedParagraph)
        {
            Guard.ThrowExceptionIfNull(associatedParagraph, "associatedParagraph");

            this.document = document;
            this.associatedParagraph = associatedParagraph;
        }

        /// <summary>
        /// Returns true only when a rule exists, the group holds a span with text, and that span's
        /// first character satisfies the rule; an empty group gives false.
        /// </summary>
        public bool GroupStartsWithNoLineBreakBeforeCharacter(LinkedList<InlineLayoutBox> currentGroupInlines)
        {
            LineBreakingRule lineBreakingRule = this.GetLineBreakingRule(LineBreakingRuleType.NoLineBreaksBefore);

            if (lineBreakingRule == null)
            {
                return false;
            }

            // Non-span boxes and empty spans at the start of the group are skipped, so the first
            // span box with text decides the result.
            SpanLayoutBox firstSpanWithTextWithAtLeastOneChar = currentGroupInlines.FirstOrDefault(SpanWithTextWithAtLeastOneChar) as SpanLayoutBox;
            return this.FirstCharacterInSpanLayoutBoxSatisfiesRule(firstSpanWithTextWithAtLeastOneChar, lineBreakingRule);
        }

        /// <summary>
        /// Mirrors the start check, but tests the last character of the last span with text; an
        /// empty group gives false.
        /// </summary>
        public bool GroupEndsWithNoLineBreakAfterCharacter(LinkedList<InlineLayoutBox> currentGroupInlines)
        {
            LineBreakingRule lineBreakingRule = this.GetLineBreakingRule(LineBreakingRuleType.NoLineBreaksAfter);

            if (lineBreakingRule == null)
            {
                return false;
            }

            // Trailing non-span boxes and empty spans are skipped, so the last span box with text
            // decides the result.
            SpanLayoutBox lastSpanWithTextWithAtLeastOneChar = currentGroupInlines.LastOrDefault(SpanWithTextWithAtLeastOneChar) as SpanLayoutBox;
            return this.LastCharacterInSpanLayoutBoxSatisfiesRule(lastSpanWithTextWithAtLeastOneChar, lineBreakingRule);
        }

        private bool FirstCharacterInSpanLayoutBoxSatisfiesRule(SpanLayoutBox spanLayoutBox, LineBreakingRule rule)
        {
            if (spanLayoutBox == null)
            {
                return false;
            }

            // Index 0 always exists here, because the shared predicate only matches spans whose
            // text has at least one character.
            char firstCharacter = spanLayoutBox.Text[0];
            return rule.CharacterSatisfiesRule(firstCharacter);
        }

        private bool LastCharacterInSpanLayoutBoxSatisfiesRule(SpanLayoutBox spanLayoutBox, LineBreakingRule rule)
        {
            if (spanLayoutBox == null)
            {
                return false;
            }

            // For text "abc" the length is 3, so index 2 selects 'c'.
            char lastCharacter = spanLayoutBox.Text[spanLayoutBox.Text.Length - 1];
            return rule.CharacterSatisfiesRule(lastCharacter);
        }

        private LineBreakingRule GetLineBreakingRule(LineBreakingRuleType lineBreakingRuleType)
        {
            // A null result here makes both public checks return false without looking at any
            // boxes.
            if (document == null || !this.associatedParagraph.IsLineBreakingRuleEnabled)
            {
                return null;
            }

            return this.document.GetLineBreakingRule(lineBreakingRuleType);
        }
    }
}
