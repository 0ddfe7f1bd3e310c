using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using System.Linq;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Summary description for MatchTranslatorStrategy.
    /// </summary>
    internal class MatchTranslatorStrategy
    {
        /// <summary>
        /// Performs the default match translator strategy algorithm.
        /// 
        /// This strategy performs a grouping by order, and then computes the match translator starting at the
        /// highest order group and stopping once a match is found. If no translator in an order matches, 
        /// it moves to the next order group.
        /// 
        /// This strategy operates from the specialized branch upwards the tree determining which translators
        /// are valid matches from the lowest order to highest order within that branch. For example:
        /// 
        /// DIV 1
        /// ..DIV 2
        /// ....ANCHOR 1
        /// ..DIV 3
        /// ....SPAN 1
        /// ..DIV 4
        /// ....INPUT (TEXT) 1
        /// 
        /// If ANCHOR 1 and INPUT 1 are groups of order 1 (their translators exist in the same translator group), and
        /// the TextInput Translator is at a higher order than Anchor's, applications DIV 1, DIV 2, DIV 4, 
        /// and INPUT 1 would all compute to TextInput, but ANCHOR 1 would compute to an anchor highlighter. The reason
        /// DIV 2 matches to a textinput is because it's parent ANCHOR 1 matched to a higher order translator, which still
        /// can apply to the child.
        /// 
        /// Important note:
        /// If a higher order translator wins out to a lower order translator, the higher order translator winning
        /// MUST translate as an equal or higher order to the lower order translator, or circular problems occur. The
        /// textinput translator for example, translates as a container to all unidentified textinput children.
        /// 
        /// </summary>
        public virtual TranslatorMatch MatchTranslator(
            ITargetElement elementToMatch,
            TranslatorSupportTypes typeToMatch,
            Dictionary<int, List<TranslatorGroup>> translatorGroupsByOrder,
            TranslatorGroup defaultGroup,
            IActionTranslator defaultTranslator,
            ref int prevKey)
        {
            // Performance optimization: This graduated matching allows for adding granularity of matching
            // to translators (which translators can step all over one and other because of their
            // granularity of scope), and also allows for potentially avoiding matching
            // after the lowest order group that won
            foreach (int orderKey in translatorGroupsByOrder.Keys.OrderBy(i => i).Reverse())
            {
                // prevKey carries across calls and only ever decreases. An order at or above the
                // previous winning order is skipped, so a later call never tries an order higher
                // than the last one that ran.
                if (orderKey < prevKey)
                {
                    // prevKey is set before matching, so it moves down even when this order finds
                    // nothing.
                    prevKey = orderKey;
                    TranslatorMatch match = MatchTranslatorPerOrder(
                        elementToMatch, typeToMatch, translatorGroupsByOrder[orderKey]);
                    if(match != null)
                    {
                        return match;
                    }
                }
            }

            // When no order matches, the element is its own matched element and gets the default
            // translator and group.
            return new TranslatorMatch((IControlLocator)defaultTranslator, elementToMatch, elementToMatch, defaultGroup);
        }

        /// <summary>
        /// Performs the matching for a specific order.
        /// </summary>
        protected virtual TranslatorMatch MatchTranslatorPerOrder(ITargetElement elementToMatch, TranslatorSupportTypes typeToMatch, List<TranslatorGroup> grouping)
        {
            // firstLoop is true only for the element itself. Ancestors are tested with false so
            // groups can tell an inherited match from a direct one.
            bool firstLoop = true;

            ITargetElement current = elementToMatch;

            while (current != null)
            {
                foreach (TranslatorGroup group in grouping)
                {
                    if(group.Enabled)
                    {
                        IControlLocator locator = group.MatchTranslator(current, typeToMatch, firstLoop);
                        if (locator != null)
                        {
                            // The result keeps both the element asked about and the ancestor that
                            // actually matched.
                            return new TranslatorMatch(locator, elementToMatch, current, group);
                        }
                    }
                }

                // Only Action and Highlight matching climbs to ancestors. Any other type tests the
                // element alone.
                if (typeToMatch == TranslatorSupportTypes.Action || typeToMatch == TranslatorSupportTypes.Highlight)
                {
                    // Default matching
                    ITargetElement original = current;

                    current = current.GetParent();

                    // If current becomes null, see if its in a child host
                    if (current == null)
                    {
                        // At a host's root the walk continues into the containing host, so
                        // elements inside child hosts can inherit outer matches.
                        current = original.GetHostParent();
                    }

                    firstLoop = false;
                }
                else
                {
                    break;
                }
            }

            return null;
        }
    }
}
