/*
 * Finds elements in the UI Automation subtree under one DesktopElement. The convenience methods
 * turn a property value and an optional occurrence into a DesktopFindExpression and go through
 * ByExpression or AllByExpression. AllByExpression splits the expression into groups and runs them
 * in order, and each group's matches become the roots searched by the next. A group with an xpath
 * clause is answered by the XPath navigator and filtered by its other clauses; any other group
 * uses a depth-first traversal. Each public search runs inside Retry, which repeats the whole
 * search after a pause while it finds nothing.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.DesktopAutomation.XPath;
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using System.Threading;
using System.Linq;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    /// <summary>
    /// One instance per DesktopElement, created by its constructor; every search starts from that
    /// element.
    /// </summary>
    public class DesktopFind
    {
        /// <summary>
        /// Defaults for the public finds: three attempts, 250 ms apart.
        /// </summary>
        private const int RETRIES = 3;
        private const int RETRY_WAIT = 250; // in ms

        private readonly DesktopElement element;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="element"></param>
        internal DesktopFind(DesktopElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Null when the element has no host or its host is not a desktop host.
        /// </summary>
        public IDesktopAutomationHost OwnerHost
        {
            get { return element.Host as IDesktopAutomationHost; }
        }

        #region Private methods

        /// <summary>
        /// Pre-order depth-first walk: the element at currentDepth is tested before its children,
        /// and nothing deeper than maxDepth is visited, so maxDepth 0 tests only the start element.
        /// The walk is lazy, so the tree is read only as far as the caller enumerates.
        /// </summary>
        private IEnumerable<DesktopElement> EnumMatches(DesktopElement element, int currentDepth, int maxDepth, Func<DesktopElement, bool> match)
        {
            if (currentDepth > maxDepth)
            {
                yield break;
            }

            if (match(element))
            {
                yield return element;
            }
            foreach (var child in element.GetChildren())
            {
                foreach (var match_ in EnumMatches(child, currentDepth + 1, maxDepth, match))
                {
                    yield return match_;
                }
            }
        }

        /// <summary>
        /// Calls findFunc up to retries times and sleeps retryDelay ms after each null or empty result,
        /// including the last one. With retries 3 and a 250 ms delay, a search that keeps failing
        /// costs about 750 ms plus the search time. Zero or fewer retries returns null without
        /// searching. An empty array counts as a miss and is retried; if every attempt misses, the
        /// last result is returned.
        /// </summary>
        private T Retry<T>(int retries, int retryDelay, Func<T> findFunc) where T : class
        {
            // A non-null value that is not an array succeeds on the first attempt; only null and
            // empty arrays are retried.
            T last = null;
            for(var i = 0; i < retries; i++)
            {
                var value = findFunc();
                var array = value as Array;
                if (value != null && (array == null || array.Length > 0))
                {
                    return value;
                }
                last = value;
                Thread.Sleep(retryDelay);
            }
            return last;
        }

        /// <summary>
        /// Internal entry used by FromScreenCoordinates: the start element is itself a candidate,
        /// and no retries are made.
        /// </summary>
        internal IEnumerable<DesktopElement> AllByMatch(Func<DesktopElement, bool> match, int maxLevelDepth)
        {
            return EnumMatches(element, 0, maxLevelDepth, match);
        }

        #endregion

        //Convenince Finds
        public DesktopElement ByName(string name, int occurrence = 0, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            // occurrence is 0-based and becomes the groupIndex clause, so 1 asks for the second
            // match in traversal order.
            var findExpression = new DesktopFindExpression(new[] { "Name=" + name, "groupIndex=" + occurrence });
            return ByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement[] AllByName(string name, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "Name=" + name });
            return AllByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement ByClassName(string className, int occurrence = 0, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "ClassName=" + className, "groupIndex=" + occurrence });
            return ByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement[] AllByClassName(string className, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "ClassName=" + className });
            return AllByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement ByAutomationId(string id, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "AutomationId=" + id });
            return ByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement ByControlType(int controlType, int occurrence = 0, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "ControlType=" + controlType, "groupIndex=" + occurrence });
            return ByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }
        
        public DesktopElement[] AllByControlType(int controlType, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "ControlType=" + controlType });
            return AllByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement ByControlTypeName(string controlTypeName, int occurrence = 0, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "ControlTypeName=" + controlTypeName, "groupIndex=" + occurrence });
            return ByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        public DesktopElement[] AllByControlTypeName(string controlTypeName, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            var findExpression = new DesktopFindExpression(new[] { "ControlTypeName=" + controlTypeName });
            return AllByExpression(findExpression, maxDepth, maxRetries, retryDelay);
        }

        #region Expression find

        /// <summary>
        /// Depth-first search for one group. groupMatchCount is passed by ref, so the count runs
        /// across every root of the group. Index -1 reports every match, including matches nested
        /// inside other matches; Index n reports only the (n+1)th match and does not search inside
        /// it.
        /// </summary>
        private void Traverse(DesktopElement element, bool checkRoot, int currentDepth, int maxDepth, DesktopFindExpressionGroup
            group, ref int groupMatchCount, Action<DesktopElement, int> matchAction)
        {
            if (currentDepth > maxDepth)
            {
                return;
            }
            try
            {
                if (checkRoot && group.Expression.Matches(element))
                {
                    groupMatchCount++;
                    // The count is incremented first: with Index 1 the first match sees count 1
                    // and is skipped, and the second sees count 2 and is reported.
                    if (group.Index == groupMatchCount - 1 || group.Index == -1)
                    {
                        matchAction(element, currentDepth);
                        if (group.Index != -1)
                        {
                            // Only this branch stops; sibling traversal continues but reports
                            // nothing more, because the count is now past Index.
                            return;
                        }
                    }
                }

                // Children are always tested; checkRoot only decides whether the element passed in
                // is tested itself.
                foreach (var child in element.GetChildren())
                {
                    Traverse(child, true, currentDepth + 1, maxDepth, group, ref groupMatchCount, matchAction);
                }
            }
            catch(UnsupportedPropertyException e)
            {
                // UnsupportedPropertyException reaches the caller and ends the whole search, Retry
                // included. Any other exception is swallowed and skips the rest of this element's
                // subtree.
                throw e;
            }
            catch
            {
            }
        }

        /// <summary>
        /// find element by using a <see cref="DesktopFindExpression"/> expression
        /// </summary>
        /// <param name="expression">a <see cref="DesktopFindExpression"/></param>
        /// <param name="maxDepth">maximum search depth</param>
        /// <returns>element found or null</returns>
        public DesktopElement ByExpression(DesktopFindExpression expression, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            // The first element of AllByExpression's result in search order, or null.
            return AllByExpression(expression, maxDepth, maxRetries, retryDelay).FirstOrDefault();
        }

        /// <summary>
        /// Picks the first clause named xpath, compared case-insensitively; any further xpath
        /// clauses in the group stay among the filtering clauses.
        /// </summary>
        private DesktopFindClause GetXPathClause(DesktopFindExpressionGroup group)
        {
            foreach (var clause in group.Expression.FindClauses)
            {
                if (clause.Name.Equals("xpath", StringComparison.OrdinalIgnoreCase))
                {
                    return clause;
                }
            }
            return null;
        }

        /// <summary>
        /// True when every clause matches, so a group with no other clauses accepts every XPath
        /// result.
        /// </summary>
        private bool ElementMatchesGroup(DesktopElement element, DesktopFindExpressionGroup group)
        {
            return group.Expression.FindClauses.All(gc => gc.Match(element));
        }

        /// <summary>
        /// Runs the XPath from each root separately, with one attempt and no delay, because the
        /// outer Retry already repeats. Index applies per root: two roots that each yield three
        /// filtered matches with Index 1 give two results, the second from each root. Results are
        /// recorded at depth 1 however deep they were found.
        /// </summary>
        private void GatherResultsFromXPathSearch(string xPath, int maxDepth, DesktopFindExpressionGroup group, List<SearchInfo> roots, List<SearchInfo> results)
        {
            foreach (var root in roots)
            {
                var innerMatches = root.Element.Find.AllByXPath(xPath, maxDepth, 1, 0);
                var filteredMatches = innerMatches.Where(rslt => ElementMatchesGroup(rslt, group)).ToArray();
                if (group.Index >= 0)
                {
                    if (filteredMatches.Length > group.Index)
                    {
                        results.Add(new SearchInfo(filteredMatches[group.Index], 1));
                    }
                }
                else
                {
                    foreach (var result in filteredMatches)
                    {
                        results.Add(new SearchInfo(result, 1));
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the XPath path, the match count is shared across roots, so Index picks one match
        /// from the whole group rather than one per root.
        /// </summary>
        private void GatherResultsFromRegularSearch(bool checkGroupRoot, int maxDepth, DesktopFindExpressionGroup group, List<SearchInfo> roots, List<SearchInfo> results)
        {
            var totalMatchCount = 0;
            foreach (var root in roots)
            {
                // Each root continues from the depth at which it was found, so maxDepth limits the
                // total distance from the starting element across groups.
                Traverse(root.Element, checkGroupRoot, root.Depth, maxDepth, group, ref totalMatchCount, (matchElement, depth) =>
                {
                    results.Add(new SearchInfo(matchElement, depth));
                });
            }
        }

        public DesktopElement[] AllByExpression(DesktopFindExpression expression, int maxDepth = 50,
            int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            return Retry(maxRetries, retryDelay, () =>
            {
                // The expression is split afresh on each attempt, and each attempt reads the
                // current tree.
                var groups = expression.SplitToGroups();
                var roots = new List<SearchInfo> {new SearchInfo(element, 0)};

                var results = new List<SearchInfo>();
                for (var i = 0; i < groups.Length; i++)
                {
                    var group = groups[i];
                    // Only the first group tests its root, the element this finder belongs to;
                    // later groups search strictly below the previous group's matches.
                    var checkGroupRoot = i == 0;
                    // Each group starts a new result list, and only the last group's list is
                    // returned.
                    results = new List<SearchInfo>();

                    var xPathClause = GetXPathClause(group);
                    if (xPathClause != null)
                    {
                        // Rebuilds an expression from the remaining clause strings to filter the
                        // XPath results, keeping the group's index.
                        var allClauses = group.Expression.FindClauses.Where(cl => cl != xPathClause).Select(cl => cl.Clause).ToArray();
                        var filteringExpression = new DesktopFindExpressionGroup
                        {
                            Expression = new DesktopFindExpression(allClauses),
                            Index = group.Index
                        };
                        GatherResultsFromXPathSearch(xPathClause.Value, maxDepth, filteringExpression, roots, results);
                    }
                    else
                    {
                        GatherResultsFromRegularSearch(checkGroupRoot, maxDepth, group, roots, results);
                    }

                    // If a group yields nothing, later groups have no roots, the final array is
                    // empty, and Retry makes a further attempt if any remain.
                    roots = results;
                }

                // Elements in the order found; duplicates are possible when one root lies inside
                // another root's subtree.
                return results.Select(tpl => tpl.Element).ToArray();
            });
        }

        #endregion

        #region XPATH
        /// <summary>
        /// finds element by using XPath-based selector
        /// </summary>
        public DesktopElement ByXPath(string xPath, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            return Retry(maxRetries, retryDelay, () =>
            {
                // A new navigator bounded by maxDepth is built on each attempt, so each retry
                // reads the current tree.
                var navigator = new DesktopElementXPathNavigator(element, maxDepth);
                var iterator = navigator.SelectSingleNode(xPath);
                // Null when nothing matches or the matched node does not wrap a DesktopElement;
                // Retry then tries again.
                return iterator == null ? null : iterator.UnderlyingObject as DesktopElement;
            });
        }

        /// <summary>
        /// finds all elements by using XPath-based selector
        /// </summary>
        public DesktopElement[] AllByXPath(string xPath, int maxDepth = 50, int maxRetries = RETRIES, int retryDelay = RETRY_WAIT)
        {
            return Retry(maxRetries, retryDelay, () =>
            {
                var navigator = new DesktopElementXPathNavigator(element, maxDepth);
                var iterator = navigator.Select(xPath);
                var results = new List<DesktopElement>();

                // Nodes that do not wrap a DesktopElement are skipped, and an empty array counts
                // as a miss for Retry.
                while (iterator.MoveNext())
                {
                    var desktopElement = iterator.Current.UnderlyingObject as DesktopElement;
                    if (desktopElement != null)
                    {
                        results.Add(desktopElement);
                    }
                }

                return results.ToArray();
            });
        }

        #endregion

        /// <summary>
        /// Pairs a found element with its depth from the start element, so the next group keeps
        /// counting depth from there.
        /// </summary>
        private class SearchInfo
        {
            public DesktopElement Element;
            public int Depth;

            public SearchInfo(DesktopElement element, int depth)
            {
                Element = element;
                Depth = depth;
            }
        }
    }
}
