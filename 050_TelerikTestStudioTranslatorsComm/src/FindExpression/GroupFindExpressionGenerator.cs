/*
 * Builds HtmlFindExpressions for elements inside grouped controls that are recognised by CSS
 * classes. Generate climbs from the element to the nearest ancestor whose class attribute contains
 * one of matchingClasses. It turns that ancestor's classes into class=~ clauses and adds a
 * GroupIndex equal to the number of earlier host-wide matches. When the start element sat below
 * that ancestor, it chains a TagIndex step back down to it. GenerateChained takes ordered clause
 * groups and searches depth-first from the tree root through nested matches. It emits each group's
 * clauses in a chain, adding a GroupIndex wherever a group's position is not zero. Element
 * identity rests on TagName and TagNameIndex.
 */
namespace Telerik.TestStudio.Translators.Common.FindExpression
{
    using System;
    using System.Linq;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Represents the find expression generator for elements that are part of a group controls 
    /// </summary>
    public class GroupFindExpressionGenerator
    {

        /// <summary>
        /// Returns null for a null element or when neither the element nor any ancestor carries a
        /// matching class.
        /// </summary>
        public static HtmlFindExpression Generate(Element element, string[] matchingClasses, string[] skipClasses)
        {
            if (element == null)
                return null;

            HtmlFindExpression findExp = new HtmlFindExpression();

            Element root = null;
            var rootTextIndex = 0;
            var rootMatchingElementIndex = 0;

            // root keeps the original element, while element climbs to the matching ancestor.
            if (!IsMatchingElement(element, matchingClasses))
            {
                root = element;
                while (element != null && !IsMatchingElement(element, matchingClasses))
                    element = (Element)element.GetParent();

                if (element == null)
                    return null;

                // Counts the original element's position among same-tag descendants of the
                // ancestor by subtracting TagNameIndex values. If the first such tag has index 4
                // and root has index 6, rootTextIndex is 2.
                var firstImgUnderLink = new HtmlTreeCrawler().AllByExpression(element, new HtmlFindExpression(new string[] { "TagName=" + root.TagName })).FirstOrDefault();

                if (firstImgUnderLink.TagNameIndex < root.TagNameIndex)
                    rootTextIndex = root.TagNameIndex - firstImgUnderLink.TagNameIndex;
            }

            if (element == null)
                return findExp;

            // Clauses are built from the ancestor's classes, or from the element's own classes
            // when it matched directly.
            var leafClauses = ParseToTwoClassClauses(element.CssClassAttributeValue, matchingClasses, skipClasses);

            findExp.Initialize(leafClauses);

            // Counts the host-wide matches that come before this element. The element is found
            // again by comparing TagName and TagNameIndex, so the count becomes its GroupIndex.
            foreach (var foundElement in element.Host.LocateAllInHost(leafClauses))
            {
                if (!IsSameElement((Element)foundElement, element))
                {
                    rootMatchingElementIndex++;
                }
                else
                {
                    break;
                }
            }

            // GroupIndex is always added here, even when it is 0. If no match was the same
            // element, the count equals the total number of matches.
            findExp.AddClause(string.Format("GroupIndex={0}", rootMatchingElementIndex));

            if (root != null)
            {
                // Chains the TagIndex step from the ancestor back down to the original tag, e.g.
                // TagIndex=img:2.
                findExp.AppendChain(new HtmlFindExpression(string.Format("TagIndex={0}:{1}", root.TagName, rootTextIndex.ToString())));
                findExp.AddClause(string.Format("TagName={0}", root.TagName));
            }

            return findExp;
        }

        /// <summary>
        /// Returns null when the element is null, no groups are given, or no chain of matches ends
        /// on the element.
        /// </summary>
        public static HtmlFindExpression GenerateChained(Element element, params string[][] clauseGroups)
        {
            if (element == null)
                return null;

            if (clauseGroups == null || clauseGroups.Length == 0)
                return null;

            var treeCrawler = new HtmlTreeCrawler();

            // The search starts from the topmost ancestor, so the first group may match anywhere
            // in the element's tree.
            var rootOfSearch = GetElementRoot(element);
            var groupIndexes = new int[clauseGroups.Length];
            var groupElements = new Element[clauseGroups.Length];

            if (!FindInSubTree(treeCrawler, element, rootOfSearch, clauseGroups, 0, ref groupIndexes, ref groupElements))
                return null;

            var findExpression = new HtmlFindExpression();

            for (var i = 0; i < clauseGroups.Length; i++)
            {
                var group = clauseGroups[i];
                var shouldAppendChain = i > 0;

                findExpression.AppendClauses(shouldAppendChain, group);
                var index = groupIndexes[i];

                // Example: positions [0, 1] give the first group's clauses with no GroupIndex,
                // then the chained second group with GroupIndex=1.
                if (index > 0)
                {
                    findExpression.AppendClauses(false, string.Format("GroupIndex={0}", index));
                }
            }

            return findExpression;
        }

        /// <summary>
        /// This is a depth-first search over the candidate matches of each group. It records the
        /// index of a match only when the deeper groups end exactly on the element, and it relies
        /// on TagName and TagNameIndex to identify the same element.
        /// </summary>
        private static bool FindInSubTree(HtmlTreeCrawler crawler, Element element, Element searchRoot, string[][] clauseGroups, int clauseIndex, ref int[] clauseGroupIndexes, ref Element[] clauseGroupElements)
        {
            // All groups are used up, so the path succeeds only if the last match is the target
            // element itself.
            if (clauseIndex >= clauseGroups.Length)
                return IsSameElement(searchRoot, element);

            var currentGroup = clauseGroups.ElementAtOrDefault(clauseIndex);
            if (currentGroup == null || currentGroup.Length == 0)
                return false;

            var findExpression = new HtmlFindExpression(currentGroup);
            var allMatches = crawler.AllByExpression(searchRoot, findExpression);

            if (allMatches == null || allMatches.Count == 0)
                return false;

            var matchIndex = 0;

            foreach (var match in allMatches)
            {
                if (FindInSubTree(crawler, element, match, clauseGroups, clauseIndex + 1, ref clauseGroupIndexes, ref clauseGroupElements))
                {
                    // Indexes are written only while unwinding a successful path, so failed
                    // branches leave the arrays unchanged.
                    clauseGroupIndexes[clauseIndex] = matchIndex;
                    clauseGroupElements[clauseIndex] = match;
                    return true;
                }

                matchIndex++;
            }

            return false;
        }

        /// <summary>
        /// Two elements of one host are the same element when they have the same tag name and the
        /// same index among the elements of that tag.
        /// </summary>
        private static bool IsSameElement(Element found, Element element)
        {
            return found.TagNameIndex == element.TagNameIndex
                && string.Equals(found.TagName, element.TagName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the position of the first match whose TagNameIndex equals the element's; the tag
        /// name is not compared.
        /// </summary>
        private static bool CalculateGroupIndex(HtmlTreeCrawler crawler, Element element, Element searchRoot, string[] clauses, ref int index)
        {
            var findExpression = new HtmlFindExpression(clauses);
            var allMatches = crawler.AllByExpression(searchRoot, findExpression);

            if (allMatches == null || allMatches.Count == 0)
                return false;

            var i = 0;

            foreach (var match in allMatches)
            {
                if (match.TagNameIndex == element.TagNameIndex)
                {
                    index = i;
                    return true;
                }

                i++;
            }

            return false;
        }

        private static Element GetElementRoot(Element node)
        {
            if (node == null)
                return null;

            while (node.Parent != null)
            {
                node = node.Parent;
            }

            return node;
        }

        /// <summary>
        /// Example: class "tab extra-a extra-b" with matchingClasses ["tab"] and skipClasses
        /// ["extra-a"] gives "class=~tab" and "class=~extra-b". When no other class qualifies, only
        /// the first clause is returned.
        /// </summary>
        private static string[] ParseToTwoClassClauses(string classAttribute, string[] matchingClasses, string[] skipClasses)
        {
            var normalClass = GetElementMatchingClass(classAttribute, matchingClasses);

            var otherClass = string.Empty;
            foreach (var part in classAttribute.Split(' ').ToList())
            {
                if (part != normalClass && skipClasses.Contains(part) == false)
                {
                    otherClass = part;
                    break;
                }
            }

            if (string.IsNullOrEmpty(otherClass))
                return new string[] { "class=~" + normalClass };
            else
                return new string[] { "class=~" + normalClass, "class=~" + otherClass };
        }

        private static bool IsMatchingElement(Element element, string[] matchingClasses)
        {
            return GetElementMatchingClass(element.CssClassAttributeValue, matchingClasses) != null;
        }

        /// <summary>
        /// The substring test means "tab" also matches the class "tab-strip", and the first entry
        /// of matchingClasses that matches wins.
        /// </summary>
        private static string GetElementMatchingClass(string classAttribute, string[] matchingClasses)
        {
            foreach (var cls in matchingClasses)
            {
                if (classAttribute.Contains(cls))
                    return cls;
            }

            return null;
        }
    }
}
