using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace ArtOfTest.Common
{
    /// <summary>
    /// T is the element type, V the expression type, and R the concrete clause type that the
    /// crawler creates.
    /// </summary>
    public abstract class TreeCrawler<T, V, R>
        where T : ITargetElement
        where V : IFindExpression
        where R : FindClause
    {
        private V _lastUsedExpr;

        #region Public Methods

        public V LastUsedExpression
        {
            get
            {
                return _lastUsedExpr;
            }
            protected set
            {
                _lastUsedExpr = value;
            }
        }

        /// <summary>
        /// Gets the search root.
        /// </summary>
        /// <remarks>
        /// Depending on the context, the search root might not be the top level element.
        /// Users of this property should not assume that they will always get the top level element.
        /// </remarks>
        public virtual T SearchRoot
        {
            get
            {
                // The base class has no root, and ByExpression returns default(T) when given a
                // null start node.
                return default(T);
            }
            //'internal' access enables certain tests to change run-time behavior by replacing the crawler's 'search root'
            internal set
            {
                throw new InvalidOperationException("SearchRoot is read-only for this class");
            }
        }

        /// <summary>
        /// This does a search for an element starting at startNode and uses the given expression
        /// to find the node matching it.  if no clauses are given, null is returned.
        /// This only returns the first instance of a node that matches all the find expressions
        /// </summary>
        public virtual T ByExpression(T startNode, V expression)
        {
            return ByExpression(startNode, expression, false);
        }

        /// <summary>
        /// This does a search for an element starting at the top level 
        /// and uses the given expression to find the node matching it.  
        /// If no clauses are given, null is returned.
        /// This only returns the first instance of a node that matches all the find expressions
        /// </summary>
        public virtual T ByExpression(V expression)
        {
            return ByExpression(expression, false);
        }

        /// <summary>
        /// This does a search for an element starting at the top level 
        /// and uses the given expression to find the node matching it.  
        /// If no clauses are given, null is returned.
        /// This only returns the first instance of a node that matches all the find expressions
        /// </summary>
        public virtual T ByExpression(V expression, bool includeRoot)
        {
            return ByExpression(SearchRoot, expression, includeRoot);
        }

        /// <summary>
        /// This does a search for all elements
        /// that match the given expression at 
        /// the top level.
        /// </summary>
        public virtual IList<T> AllByExpression(V expression)
        {
            return AllByExpression(this.SearchRoot, expression);
        }

        /// <summary>
        /// This does a search for an element starting at startNode and uses the given expression
        /// to find the node matching it.  if no clauses are given, null is returned.
        /// This only returns the first instance of a node that matches all the find expressions
        /// </summary>
        public virtual T ByExpression(T startNode, V expression, bool includeRoot)
        {
            if (startNode == null)
            {
                return default(T);
            }
            // The expression is recorded before searching, even when nothing is found.
            _lastUsedExpr = expression;

            if (!expression.IsChained)
            {
                // Do a basic find
                return Find(startNode, expression.GetClauses(-1), expression, includeRoot, false);
            }
            else
            {
                // If there are any pipe marks, sub-expression searches a child of a previous expression 
                // do chained search  creating a sub-expression for each chain until the chain ends
                T currentNode = startNode;
                for (int i = 0, count = expression.ChainStops.Count + 1; i < count; i++)
                {
                    // Constraints are skipped for every chain except the last, so they apply only
                    // to the final element.
                    currentNode = Find(currentNode, expression.GetClauses(i), expression, includeRoot, (i + 1 < count));
                    if (currentNode == null)
                    {
                        // bail if we didnt find an intermediate result
                        break;
                    }
                }
                return currentNode;
            }
        }

        /// <summary>
        /// Does a search on all nodes matching the expression
        /// starting from the given node.  returns a list of references
        /// of nodes that match the given expression
        /// </summary>
        public virtual IList<T> AllByExpression(T startNode, V expression)
        {
            return AllByExpression(startNode, expression, false);
        }

        /// <summary>
        /// Does a search on all nodes matching the expression
        /// starting from the given node.  returns a list of references
        /// of nodes that match the given expression
        /// </summary>
        internal virtual IList<T> AllByExpression(T startNode, V expression, bool includeRoot)
        {
            // Chained or hierarchical expressions depend on one host search result, so finding all
            // matches is not supported.
            if (expression.HasHierarchicalDependency)
            {
                throw new NotSupportedException("Find.All is currently not supported for expressions that have a hierarchal dependency");
            }

            _lastUsedExpr = expression;

            IList<ITargetElement> elements = new List<ITargetElement>();

            FindAllRecursively(startNode, expression, ref elements, includeRoot);
            // Cast throws if an element found is not of type T.
            return elements.Cast<T>().ToList();
        }

        private T Find(T startNode, IList<FindClause> clauses, V expression, bool includeRoot, bool ignoreContraints)
        {
            // Find the first index of hierarchical clause
            if (clauses.Any(c => c.IsHierarchical))
            {
                // Match the hierarchical clause against the nodes
                FindClause hierClause = clauses.First(c => c.IsHierarchical);
                // Only the first hierarchical clause drives the search; other hierarchical clauses
                // in the same chain are dropped.
                T node = FindUsingHierarchicalClause(startNode, (R)hierClause, includeRoot);

                // Match the other clauses
                IList<FindClause> nonHierarchicalClauses = clauses.Where(c => !c.IsHierarchical).ToList();
                if (nonHierarchicalClauses.Count == 0)
                {
                    // With no other clauses, even a hierarchical match skips the hierarchy
                    // constraints.
                    return node;
                }
                else if ((node != null) && (expression.Match(node, nonHierarchicalClauses, ignoreContraints)))
                {
                    return node;
                }
                else
                {
                    return default(T);
                }
            }
            else
            {
                // No hierarchical clause found, we can simply search the tree
                if (includeRoot)
                {
                    if (expression.Match(startNode, clauses, ignoreContraints))
                    {
                        return startNode;
                    }
                }
                // When includeRoot is false, the start node itself is never tested.
                return (T)SearchUsingNonHierarchialMatch(startNode, clauses, expression, ignoreContraints);
            }
        }

        public abstract T FindUsingHierarchicalClause(T startNode, R clause);

        internal abstract T FindUsingHierarchicalClause(T startNode, R clause, bool includeRoot);

        /// <summary>
        /// Depth-first pre-order: a child is tested before its own subtree, and the first match
        /// wins.
        /// </summary>
        private ITargetElement SearchUsingNonHierarchialMatch(ITargetElement startNode, IList<FindClause> clauses, V expression, bool ignoreConstraints)
        {
            ITargetElement[] children = startNode.GetChildren();
            foreach (ITargetElement child in children)
            {
                bool match = expression.Match(child, clauses, ignoreConstraints);
                if (match)
                {
                    return child;
                }
                ITargetElement result = SearchUsingNonHierarchialMatch(child, clauses, expression, ignoreConstraints);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        private void FindAllRecursively(ITargetElement startNode, V expression, ref IList<ITargetElement> elements, bool includeRoot)
        {
            ITargetElement[] children = startNode.GetChildren();
            if (includeRoot)
            {
                if (expression.Match(startNode))
                {
                    elements.Add(startNode);
                }
            }
            foreach (ITargetElement child in children)
            {
                // Do match
                if (expression.Match(child))
                {
                    elements.Add(child);
                }

                // Recursively 
                FindAllRecursively(child, expression, ref elements);
            }
        }

        private void FindAllRecursively(ITargetElement startNode, V expression, ref IList<ITargetElement> elements)
        {
            FindAllRecursively(startNode, expression, ref elements, false);
        }

        public virtual T ByCustom(T startNode, Predicate<T> customLogic, bool includeRoot)
        {
            if (includeRoot)
            {
                if (customLogic((T)startNode))
                {
                    return (T)startNode;
                }
            }
            ITargetElement[] children = startNode.GetChildren();
            foreach (ITargetElement child in children)
            {
                bool match = customLogic((T)child);
                if (match)
                {
                    return (T)child;
                }
                ITargetElement result = (ITargetElement)ByCustom((T)child, customLogic, false);
                if (result != null)
                {
                    return (T)result;
                }
            }

            return default(T);
        }

        public virtual IList<T> AllByCustom(T startNode, Predicate<T> customLogic, bool includeRoot)
        {
            List<T> nodes = new List<T>();
            if (includeRoot)
            {
                if (customLogic((T)startNode))
                {
                    nodes.Add((T)startNode);
                }
            }
            ITargetElement[] children = startNode.GetChildren();
            foreach (ITargetElement child in children)
            {
                // Passing true here adds each child once, at its own level.
                nodes.AddRange(AllByCustom((T)child, customLogic, true));
            }

            return nodes;
        }

        /// <summary>
        /// Parses the given ExpressionPath to find the desired node.  
        /// An ExpPath is a path constructed using the TagName (or optionally an Absolute index)
        /// and allowing for Expression matching on nested nodes.
        /// 
        /// Ex:"DIV[Id*=stat]/Table[2]/IMG[src~button]"
        /// </summary>
        /// <param name="expPath">The ExpressionPath to parse</param>
        /// <param name="failureLocation">If fails, contains the ExpressionPath segment that caused the failure</param>
        /// <returns>The found node or null</returns>
        public T FindUsingExpressionPath(T startNode, string expPath, out T failureLocation)
        {
            failureLocation = default(T);
            try
            {
                if (startNode == null)
                {
                    return default(T);
                }

                // Example: "DIV[Id*=stat]/Table[2]" has two segments. Empty segments from doubled
                // '/' are skipped.
                string[] segments = expPath.Split(new char[] { FindSpecialChars.ExpPathSeparator }, 
                                                  StringSplitOptions.RemoveEmptyEntries); // remove empty entries to allow for optional domains
                T currentTarget = startNode;
                foreach (string segment in segments)
                {
                    T tempTarget = default(T);
                    ITargetElement[] currentTargetChildren = currentTarget.GetChildren();
                    // is it the index specifier
                    string nodeName, clause;
                    int nodeIndex;
                    if (IsIndexed(segment, out nodeName, out nodeIndex, out clause))
                    {
                        // The bound checks all children, not only those with the tag, so the loop
                        // below can still find nothing.
                        if (currentTargetChildren.Length > nodeIndex)
                        {
                            // The counter starts at -1, so the first child with the tag gets index
                            // 0.
                            int discoveredNodes = -1;
                            foreach (ITargetElement candidate in currentTargetChildren)
                            {
                                if (candidate.ParsedElement.TagName.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
                                {
                                    discoveredNodes++;
                                }
                                if (nodeIndex == discoveredNodes)
                                {
                                    tempTarget = (T)candidate;
                                    break;
                                }
                            }
                        }
                    }
                    // Not an index specifier (not "[aNum]") try to get it as find clause
                    else
                    {
                        R clauseCheck = CreateClause(clause);
                        if (clauseCheck != null)
                        {
                            foreach (ITargetElement candidate in currentTargetChildren)
                            {
                                if (candidate.ParsedElement.TagName.Equals(nodeName, StringComparison.OrdinalIgnoreCase) && clauseCheck.Match(candidate))
                                {
                                    tempTarget = (T)candidate;
                                    break;
                                }
                            }
                        }
                    }

                    // Check to see if we got something
                    if (tempTarget == null)
                    {
                        // Return what we got so far...at least something
                        failureLocation = currentTarget;
                        // failureLocation holds the last node that was resolved, not the segment
                        // text.
                        return default(T);
                    }
                    currentTarget = tempTarget;
                }
                return currentTarget;
            }
            catch (Exception ex)
            {
                // Any exception, including a segment without '[', is logged and the result is
                // null.
                Trace.WriteLine(ex.ToString());
                return default(T);
            }
        }

        private bool IsIndexed(string segment, out string nodeName, out int nodeIndex, out string clause)
        {
            clause = string.Empty;
            nodeIndex = -1;
            string[] sSplit = segment.Split(new char[] { '[' });
            nodeName = sSplit[0];
            // A segment with no '[' throws IndexOutOfRangeException here, which the caller
            // catches.
            string possibleIndex = sSplit[1].TrimEnd(new char[] { ']' });
            if (!int.TryParse(possibleIndex, out nodeIndex))
            {
                clause = possibleIndex;
                return false;
            }
            return true;
        }

        private R CreateClause(string clause)
        {
            // R must have a public constructor that takes one string.
            return (R)Activator.CreateInstance(typeof(R), clause);
        }

        #endregion

        #region Internal methods that should be called for searching from a specified starting node, as opposed to the search root
        internal abstract string GenerateExpressionPath(T node, T relativeTo);

        /// <summary>
        /// Returns the 0-based position among siblings with the same tag, or -1 for a root.
        /// Elements are matched by AbsoluteTagIndex.
        /// </summary>
        internal static int GetTagIndexAmongSiblings(ITargetElement element)
        {
            if (element.GetParent() == null)
            {
                return -1;
            }

            Int32 tagIndex = -1;
            ITargetElement p = element.GetParent();
            foreach (ITargetElement target in p.GetChildren())
            {
                // Found, stop here.
                if (target.ParsedElement.AbsoluteTagIndex == element.ParsedElement.AbsoluteTagIndex)
                {
                    tagIndex++;
                    break;
                }
                // Not found, but matching, incremnt tag index.
                else if (target.ParsedElement.TagName.Equals(element.ParsedElement.TagName))
                {
                    tagIndex++;
                }
            }
            return tagIndex;
        }
        #endregion
    }
}
