/*
 * Picks a translator for a target element by trying lists of translator groups keyed by order,
 * from the highest key down, and returning the first match or else a default translator and group.
 * Within one order, the element itself is tried first; for Action or None matching the search then
 * climbs through parents and host parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.Common.Design.Translation
{
    internal class MatchTranslatorStrategy
    {
        /// <summary>
        /// The ref prevKey is lowered to each key tried, so passing it back into a later call skips
        /// orders already tried.
        /// </summary>
        public virtual TranslatorMatch MatchTranslator(ITargetElement elementToMatch, TranslatorSupportTypes typeToMatch, Dictionary<int, List<TranslatorGroup>> translatorGroupsByOrder, TranslatorGroup defaultGroup, IActionTranslator defaultTranslator, ref int prevKey)
        {
            // Keys sorted descending: keys {1, 5, 3} with prevKey 4 try 3, then 1.
            var keys = (from i in translatorGroupsByOrder.Keys
                        orderby i
                        select i).Reverse();

            foreach (var key in keys)
            {
                if (key < prevKey)
                {
                    prevKey = key;
                    var tm = MatchTranslatorPerOrder(elementToMatch, typeToMatch, translatorGroupsByOrder[key]);
                    if (tm != null)
                    {
                        return tm;
                    }
                }
            }

            // Reached when no order below prevKey matches; the match pairs the element with itself
            // and the default group.
            return new TranslatorMatch((IControlLocator)defaultTranslator, elementToMatch, elementToMatch, defaultGroup);
        }

        protected virtual TranslatorMatch MatchTranslatorPerOrder(ITargetElement elementToMatch, TranslatorSupportTypes typeToMatch, List<TranslatorGroup> grouping)
        {
            ITargetElement currentElement = elementToMatch;
            // Properties are allowed only for the original element, not its ancestors.
            bool allowProperties = true;

            while (currentElement != null)
            {
                //Iterate thru the list of translator groups and see if they respond
                //to currentElement
                foreach (TranslatorGroup tg in grouping)
                {
                    if (tg.Enabled)
                    {
                        var controlLocator = tg.MatchTranslator(currentElement, typeToMatch, allowProperties);
                        if (controlLocator != null)
                        {
                            //Found a translator to match currentElement
                            return new TranslatorMatch(controlLocator, elementToMatch, currentElement, tg);
                        }
                    }
                }

                //no translator was found for currentElement, check the next parent
                if (typeToMatch != TranslatorSupportTypes.Action && typeToMatch != TranslatorSupportTypes.None)
                    break;

                // An element without a parent falls back to its host parent; a host parent that is
                // its own host parent ends the walk so it cannot loop.
                ITargetElement temp = currentElement.GetParent();
                if (temp == null)
                {
                    temp = currentElement.GetHostParent();
                    if (temp != null)
                    {
                        if (temp == temp.GetHostParent())
                        {
                            break;
                        }
                    }
                }

                currentElement = temp;
                allowProperties = false;
            }

            // Null lets MatchTranslator move on to the next lower order.
            return null;
        }
    }
}
