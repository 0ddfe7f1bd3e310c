/*
 * Builds and evaluates element searches over a tree of ITargetElement nodes. FindExpression<T>
 * turns a flat array of clause strings into typed clauses, where a lone "|" splits the list into
 * chain segments; it records each boundary as an index into the clause list and sorts clauses by
 * Priority within each segment. HierarchyConstraint pairs a non-hierarchical expression with a
 * relative location (any ancestor, any descendant or an explicit step path) that must also match.
 * TreeCrawler walks children depth-first in pre-order. It runs each chain segment from the node
 * the previous segment found, or it collects every match, and it can follow slash-separated tag
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using ArtOfTest.Common;
using System.Linq;
using System.Text;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Initialize reads the last entry of FindClauses after every AddClause call, so
    /// implementations are expected to append the new clause there.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    public abstract class FindExpression<T> : IFindExpression where T : FindClause
    {
        #region Fields (6)

        /// <summary>
        /// After Initialize, grouped by chain segment and sorted by Priority within each segment.
        /// </summary>
        private List<T> _clauses;
        /// <summary>
        /// Each entry is the clause count at the moment a pipe was read, i.e. the index of the
        /// first clause of the next segment. Example: "a","b","|","c" gives [2], so segment 0 is
        /// indexes 0..1 and segment 1 is index 2.
        /// </summary>
        private List<int> _chainStops;
        private List<HierarchyConstraint> _constraints;
        /// <summary>
        /// Set when a hierarchical clause is added to the current segment and cleared at every pipe
        /// and at the start of Initialize.
        /// </summary>
        private bool _hasRootClause;

        /// <summary>
        /// Allocated fresh in OnDeserializing.
        /// </summary>
        private List<T> _deserializingClauses;
        private List<HierarchyConstraint> _deserializingConstraints;
        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// With no clauses, the clause-list Match returns false, so an empty expression matches
        /// nothing.
        /// </summary>
        public FindExpression()
        {
            _clauses = new List<T>();
            _chainStops = new List<int>();
            _constraints = new List<HierarchyConstraint>();
        }

        /// <summary>
        /// The strings go through Initialize, so "|" entries become chain boundaries rather than
        /// clauses.
        /// </summary>
        public FindExpression(params string[] findClauses)
            : this()
        {
            Initialize(findClauses);
        }

        #endregion Constructors

        #region Properties (9)

        public abstract Type SupportedSearchType
        {
            get;
        }

        /// <summary>
        /// The getter returns the live list; the private setter used during deserialization copies
        /// the incoming sequence into a new list.
        /// </summary>
        [DataMember(Name = "Clauses")]
        public IList<T> FindClauses
        {
            get
            {
                return _clauses;
            }
            private set
            {
                _clauses = new List<T>(value);
            }
        }

        /// <summary>
        /// Any pipe counts, even a trailing one: ["a","|"] gives stops [1] and an empty final
        /// segment.
        /// </summary>
        public bool IsChained
        {
            get { return _chainStops.Count > 0; }
        }

        public bool HasConstraints
        {
            get { return _constraints.Count > 0; }
        }

        [DataMember(Name = "Constraints")]
        public IList<HierarchyConstraint> Constraints
        {
            get
            {
                return _constraints;
            }
            private set
            {
                _constraints = new List<HierarchyConstraint>(value);
            }
        }

        [DataMember(Name = "ChainStops")]
        public IList<int> ChainStops
        {
            get
            {
                return _chainStops;
            }
            private set
            {
                _chainStops = new List<int>(value);
            }
        }

        /// <summary>
        /// When true, Match cannot judge an element on its own and relocates through the host, and
        /// HierarchyConstraint rejects the expression.
        /// </summary>
        public bool HasHierarchicalDependency
        {
            get
            {
                return (IsChained || _clauses.Any(c => c.IsHierarchical));
            }
        }

        /// <summary>
        /// Joins clause text with commas and inserts "|," before the first clause of each later
        /// segment; Trim drops the trailing comma. Example: segments [a,b],[c] give "a,b,|,c".
        /// Clauses appear in priority order, and a stop equal to the clause count (from a trailing
        /// pipe) produces nothing.
        /// </summary>
        public string StringRepresentation
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _clauses.Count; ++i )
                {
                    if(_chainStops.Contains(i))
                    {
                        sb.Append("|,");
                    }
                    sb.Append(_clauses[i].Clause);
                    sb.Append(",");
                }
                return sb.ToString().Trim(',');
            }
        }

        /// <summary>
        /// Same layout as StringRepresentation, but as an array with "|" entries. This is the form
        /// AppendClauses feeds back into Initialize and Match passes to LocateInHost.
        /// </summary>
        public string[] Clauses
        {
            get
            {
                List<string> clauses = new List<string>();
                for (int i = 0; i < _clauses.Count; ++i )
                {
                   
                    if (_chainStops.Contains(i))
                    {
                        clauses.Add('|'.ToString());
                    }
                    clauses.Add(_clauses[i].Clause);
                }

                return clauses.ToArray();
            }
        }

      
        #endregion Properties

        #region Methods (17)

        // Public Methods 

        public abstract void AddClause(string clause);

        /// <summary>
        /// The other expression's clauses become a new segment after the existing ones.
        /// </summary>
        public void AppendChain(IFindExpression expression)
        {
            AppendClauses(true, expression.Clauses);
        }

        /// <summary>
        /// Rebuilds from the string form, so existing clauses are recreated through AddClause and
        /// re-sorted. Constraints are kept because Initialize does not touch them. Example:
        /// existing "a","b" with asChain true and "c" appended gives "a","b","|","c" and stops [2].
        /// </summary>
        public void AppendClauses(bool asChain, params string[] clausesToAppend)
        {
            List<string> existing = new List<string>();
            existing.AddRange(Clauses);
            if(asChain)
            {
                existing.Add('|'.ToString());
            }

            existing.AddRange(clausesToAppend);
            Initialize(existing.ToArray());
        }

        /// <summary>
        /// Clears clauses and chain stops but not constraints. Each pipe stores the current clause
        /// count as a stop, and every other string is handed to AddClause.
        /// </summary>
        public virtual void Initialize(string[] clauses)
        {
            _clauses.Clear();
            _chainStops.Clear();
            _hasRootClause = false;

            foreach (string s in clauses)
            {
                // Only the exact one-character string "|" is a separator; a pipe surrounded by
                // spaces goes to AddClause.
                if (IsPipe(s))
                {
                    MarkEndChain();
                }
                else
                {
                    AddClause(s);
                    if (_clauses.Count > 0 &&  _clauses.Last().IsHierarchical)
                    {
                        _hasRootClause = true;
                    }
                }
            }
            
            // Sorting must come after the loop: the stops index the unsorted list, and
            // OrderByPriority sorts inside those bounds so the stops stay valid.
            _clauses = OrderByPriority(_clauses);
        }

        /// <summary>
        /// Without hierarchy, the target must pass every clause plus the constraints. With
        /// hierarchy, the host locates an element using the full clause array, and the target
        /// matches only if its unique hash code equals that element's. A null host raises
        /// ArgumentNullException.
        /// </summary>
        public virtual bool Match(ITargetElement target)
        {
            if (!HasHierarchicalDependency)
            {
                return Match(target, _clauses.Cast<FindClause>().ToList(), false);
            }

            IAutomationHost host = target.Host;
            if (host != null)
            {
                ITargetElement match = host.LocateInHost(Clauses);
                return match != null && match.GetUniqueHashCode() == target.GetUniqueHashCode();
            }
            else
            {
                throw new ArgumentNullException("To match hierarchical expression the target must have a host. The host is null.");
            }
        }

        /// <summary>
        /// An empty clause list never matches. Constraints are checked only after all clauses pass
        /// and only when ignoreConstraints is false. TreeCrawler passes true for intermediate chain
        /// segments, so constraints apply only to the final segment's result.
        /// </summary>
        public virtual bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints)
        {
            if (clauses.Count == 0)
            {
                return false;
            }
            bool result = clauses.All(c => c.Match(target));
            if (result && HasConstraints && !ignoreConstraints)
            {
                return CheckConstraints(target);
            }
            return result;
        }
        /// <summary>
        /// The base ignores root and defers to the three-argument overload;
        /// SearchUsingNonHierarchialMatch calls this overload with the node the current segment
        /// started from.
        /// </summary>
        public virtual bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints, ITargetElement root)
        {
            return Match(target, clauses, ignoreConstraints);
        }

        /// <summary>
        /// With no constraints this returns true.
        /// </summary>
        public virtual bool CheckConstraints(ITargetElement target)
        {
            return _constraints.All(c => c.Validate(target));
        }

        /// <summary>
        /// -1 returns a copy of every clause. Otherwise segment i runs from stop[i-1] (or 0) up to
        /// stop[i] (or the clause count for the last segment). Example: 5 clauses with stops [2,4]
        /// give 0→0..1, 1→2..3, 2→4. Valid indexes are -1 through ChainStops.Count.
        /// </summary>
        public IList<FindClause> GetClauses(int chainIndex)
        {
            if (chainIndex == -1)
            {
                List<FindClause> fcList = new List<FindClause>();
                for (int i = 0, c = _clauses.Count; i < c; i++)
                {
                    if (i > _clauses.Count - 1)
                        break;

                    fcList.Add(_clauses[i]);
                }
                return fcList;
            }
            
            int end = _clauses.Count;
            if (chainIndex < _chainStops.Count)
            {
                end = _chainStops[chainIndex];
            }
            int start = 0;

            if (chainIndex != 0)
            {
                start = _chainStops[chainIndex - 1];
            }

            return _clauses.GetRange(start, end - start).Cast<FindClause>().ToList();
        }

        /// <summary>
        /// Constraints survive later Initialize, Update and AppendClauses calls, which rebuild only
        /// the clauses.
        /// </summary>
        public virtual void AddHierarchyConstraint(HierarchyConstraint constraint)
        {
            _constraints.Add(constraint); 
        }

        /// <summary>
        /// Within each segment, clauses are sorted by Name (not Priority) and joined with " AND ".
        /// Segments are joined with " THEN UNDER NODE FIND ". Example: segments [b,a],[c] give "a
        /// AND b THEN UNDER NODE FIND c", using each clause's ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            if (_chainStops.Count == 0)
            {
                List<FindClause> clauses = new List<FindClause>(GetClauses(-1));
                clauses.Sort((FindClause c1, FindClause c2) => { return string.Compare(c1.Name, c2.Name); });

                for (int i = 0; i < clauses.Count; i++)
                {
                    FindClause clause = clauses[i];
                    result.Append(clause.ToString());
                    if (i + 1 < clauses.Count)
                    {
                        result.Append(" AND ");
                    }
                }
            }
            else
            {
                // Uses <= so the segment after the last stop is included.
                for (int i = 0; i <= _chainStops.Count; i++)
                {
                    List<FindClause> clauses = new List<FindClause>(GetClauses(i));
                    clauses.Sort((FindClause c1, FindClause c2) => { return string.Compare(c1.Name, c2.Name); });

                    for (int x = 0; x < clauses.Count; x++)
                    {
                        FindClause clause = clauses[x];
                        result.Append(clause.ToString());
                        if (x + 1 < clauses.Count)
                        {
                            result.Append(" AND ");
                        }
                    }

                    if (i < _chainStops.Count)
                    {
                        result.Append(" THEN UNDER NODE FIND ");
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Same as Initialize, so existing constraints are kept.
        /// </summary>
        public void Update(string[] expression)
        {
            Initialize(expression);
        }
        
        /// <summary>
        /// The data contract serializer does not run constructors, so these fields are allocated
        /// before members are read.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            _chainStops = new List<int>();
            _deserializingClauses = new List<T>();
            _deserializingConstraints = new List<HierarchyConstraint>();
        }
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
        }

        // End Public Methods 

        // Private Methods 

        private void MarkEndChain()
        {
            // Consecutive pipes store equal stops and leave an empty segment. Example:
            // "a","|","|","b" gives [1,1], and a chain search stops at segment 1 because an empty
            // clause list never matches.
            _chainStops.Add(_clauses.Count);
            _hasRootClause = false;
        }

        private bool IsPipe(string s)
        {
            return s.Length == 1 && s[0] == '|';
        }

        /// <summary>
        /// Sorts each segment separately with the stable OrderBy, so clauses of equal Priority keep
        /// their input order. Clauses after the last stop form the final segment.
        /// </summary>
        private List<T> OrderByPriority(List<T> clauses)
        {
            List<T> result = new List<T>();

            int start = 0;
            foreach(int stop in _chainStops)
            {
                List<T> subSet = clauses.GetRange(start, stop - start);
                result.AddRange(subSet.OrderBy(c => c.Priority));
                start = stop;
            }

            List<T> theRest = clauses.GetRange(start, clauses.Count - start);
            result.AddRange(theRest.OrderBy(c => c.Priority));

            return result;
        }
        #endregion Methods
    }

    /// <summary>
    /// Validate reads the path as follows: a single int.MinValue means any ancestor must match and
    /// a single int.MaxValue means any descendant must match. Otherwise each step is relative to
    /// the previous node: a negative n climbs n parents and a positive n takes the nth child,
    /// counting from 1.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    public class HierarchyConstraint
    {
        #region Fields (3)

        public const char PathSeparator = ',';

        private int[] _pathReference;
        private IFindExpression _expression;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// The text is parsed into non-zero integers. The expression is then rejected with
        /// ArgumentException if it has a hierarchical dependency.
        /// </summary>
        public HierarchyConstraint(IFindExpression expression, string pathReference)
        {
            _expression = expression;
            ParsePath(pathReference);
            ValidateExpression(_expression);
        }

        /// <summary>
        /// The array is used as given, without the zero check that ParsePath applies.
        /// </summary>
        public HierarchyConstraint(IFindExpression expression, params int[] pathReference)
        {
            _expression = expression;
            _pathReference = pathReference;
            ValidateExpression(_expression);
        }

        #endregion Constructors

        #region Methods (8)

        private void ParsePath(string path)
        {
            // Example: "-1,2" gives [-1,2], meaning the parent and then that parent's second
            // child. An empty piece, as in "1,,2" or a trailing comma, fails TryParse and throws.
            string[] p = path.Split(PathSeparator);
            List<int> pathSegs = new List<int>();
            foreach(string s in p)
            {
                int value;
                if(int.TryParse(s, out value) && value != 0)
                {
                    pathSegs.Add(value);
                }
                else
                {
                    throw new ArgumentException(string.Format(
                        "Invalid path string: {0} at {1}. Paths must consist of integers separated by a '{2}'. Zeros are not allowed", path, s, PathSeparator));
                }
            }

            _pathReference = pathSegs.ToArray();
        }

        // Properties (1) 

        public IFindExpression Expression
        {
            get { return _expression;}
        }

        /// <summary>
        /// Starts at the parent, so the target itself is never tested, then climbs until GetParent
        /// returns null.
        /// </summary>
        private static bool ValidateAnyParent(ITargetElement target, IFindExpression expression)
        {
            target = target.GetParent();
            while (target != null)
            {
                if (expression.Match(target))
                {
                    return true;
                }
                target = target.GetParent();
            }
            return false;
        }

        /// <summary>
        /// Depth-first pre-order over all descendants, excluding the target, that returns at the
        /// first match.
        /// </summary>
        private static bool ValidateAnyChild(ITargetElement target, IFindExpression expression)
        {
            ITargetElement[] children = target.GetChildren();
            foreach (ITargetElement child in children)
            {
                if (expression.Match(child))
                {
                    return true;
                }

                if (ValidateAnyChild(child, expression))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A path that leaves the tree yields null and therefore false.
        /// </summary>
        private static bool ValidateSpecificElement(ITargetElement target, int[] pathReference, IFindExpression expression)
        {
            ITargetElement start = GetElementFromPath(target, pathReference);
            if (start == null)
            {
                return false;
            }
            return expression.Match(start);
        }

        public bool Validate(ITargetElement target)
        {
            if (_pathReference.Length == 1 && _pathReference[0] == int.MinValue)
            {
                return ValidateAnyParent(target, _expression);
            }

            if (_pathReference.Length == 1 && _pathReference[0] == int.MaxValue)
            {
                return ValidateAnyChild(target, _expression);
            }

            return ValidateSpecificElement(target, _pathReference, _expression);
        }

        private static void ValidateExpression(IFindExpression expression)
        {
            if (expression.HasHierarchicalDependency)
            {
                throw new ArgumentException("Expressions in hierarchy constraints can't have hierarchical dependencies.");
            }
        }

        /// <summary>
        /// Each step starts from the node the previous step reached; the first failing step ends
        /// the walk with null. An empty path leaves current null, so Validate returns false.
        /// </summary>
        private static ITargetElement GetElementFromPath(ITargetElement referenceNode, int[] pathReference)
        {
            ITargetElement current = null;
            ITargetElement c = referenceNode;
            foreach (int i in pathReference)
            {
                current = GetNextNode(c, i);
                if (current == null)
                {
                    break;
                }

                c = current;
            }

            return current;
        }

        /// <summary>
        /// A negative step returns null if the root is passed before all levels are climbed. A
        /// positive step is 1-based: path 3 with two children fails the check 2 &lt; 2 and returns
        /// null.
        /// </summary>
        private static ITargetElement GetNextNode(ITargetElement referenceNode, int path)
        {
            ITargetElement result = null;
            if (path < 0)
            {
                int tmpPath = Math.Abs(path);
                result = referenceNode;

                while (tmpPath > 0 && result != null)
                {
                    result = result.GetParent();
                    tmpPath--;
                }
            }
            else
            {
                ITargetElement[] children = referenceNode.GetChildren();
                if (path - 1 < children.Length)
                {
                    result = children[path - 1];
                }
            }

            return result;
        }


        #endregion Methods
    }

    /// <summary>
    /// Searches walk GetChildren depth-first in pre-order. Subclasses supply hierarchical-clause
    /// resolution, which Find and FindAllHierarchical reach through the includeRoot overloads.
    /// </summary>
    public abstract class TreeCrawler<T, V, R> where T : ITargetElement
                                               where V : IFindExpression
                                               where R : FindClause
    {
        

        public abstract T FindUsingHierarchicalClause(T startNode, R clause);

        public abstract IEnumerable<T> FindAllUsingHierarchicalClause(T startNode, R clause);

        internal abstract T FindUsingHierarchicalClause(T startNode, R clause, bool includeRoot);

        internal abstract IEnumerable<T> FindAllUsingHierarchicalClause(T startNode, R clause, bool includeRoot);

        internal abstract String GenerateExpressionPath( T node, T relativeTo);

        #region Properties (2)

        /// <summary>
        /// Set by ByExpression after its null check and by AllByExpression before its null check.
        /// </summary>
        private V _lastUsedExpr;

        public V LastUsedExpression
        {
            get { return _lastUsedExpr; }
            protected set { _lastUsedExpr = value; }
        }

        /// <summary>
        /// The base root is default(T) and its setter throws, so the overloads that take no start
        /// node return default or an empty list unless a subclass overrides this.
        /// </summary>
        public virtual T SearchRoot
        {
            get
            {
                return default(T);
            }
            internal set
            {
                throw new InvalidOperationException("SearchRoot is read-only for this class");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Finds the first match in the children of the specified node.
        /// </summary>
        /// <param name="expression">the expression used for the search</param>
        /// <param name="startNode">The node to begin the search from.s</param>
        /// <returns>the matching UIElement or null if no match was found</returns>
        public virtual T ByExpression(T startNode, V expression)
        {
            return ByExpression(startNode, expression, false);
        }

        /// <summary>
        /// Starts from SearchRoot and excludes it.
        /// </summary>
        public virtual T ByExpression(V expression)
        {
            return ByExpression(expression, false);
        }
        public virtual T ByExpression(V expression, bool includeRoot)
        {
            return ByExpression(SearchRoot, expression, includeRoot);
        }

        /// <summary>
        /// Finds the all matches in the children of the specified node.
        /// </summary>
        /// <param name="expression">the FindExpression specifications</param>
        /// <returns>returns the list of matching nodes</returns>
        public virtual IList<T> AllByExpression(V expression)
        {
            return AllByExpression(SearchRoot, expression);
        }

        /// <summary>
        /// An unchained expression is one Find over all clauses with constraints. For a chained
        /// one, each segment searches from the node the previous segment returned, and the first
        /// miss ends the search with null. Example: stops [2] give two passes: the first ignores
        /// constraints and the second applies them. includeRoot applies to every segment, so a
        /// segment may return its own start node.
        /// </summary>
        public virtual T ByExpression(T startNode, V expression, bool includeRoot)
        {
            if(startNode == null)
            {
                return default(T);
            }

            _lastUsedExpr = expression;

            if(!expression.IsChained)
            {
                return Find(startNode,expression.GetClauses(-1), expression, includeRoot, false, default(T));
            }

            T node = startNode;
            int searchLength = expression.ChainStops.Count + 1;
            for (int i = 0; i < searchLength; i++)
            {
                node = Find(node, expression.GetClauses(i),expression, includeRoot, i + 1 < searchLength, node);
                if (node == null)
                {
                    break;
                }
            }

            return node;
        }
        
        public virtual IList<T> AllByExpression(T startNode, V expression)
        {
            return AllByExpression(startNode, expression,false);
        }

        /// <summary>
        /// A hierarchical clause anywhere takes precedence, and all clauses are then used together
        /// without chain segments. Otherwise, for a chain, every segment but the last finds a
        /// single node, and the last segment collects all matches under it. An unchained expression
        /// collects every descendant that passes the whole expression.
        /// </summary>
        internal virtual IList<T> AllByExpression(T startNode, V expression, bool includeRoot)
        {
            _lastUsedExpr = expression;

            if (startNode == null)
            {
                return new List<T>();
            }

            IList<FindClause> clauses = expression.GetClauses(-1);
            if (clauses.Any(c => c.IsHierarchical))
            {
                // FindAllHierarchical returns null when nothing matches; that becomes an empty
                // list here.
                return FindAllHierarchical(startNode, clauses, expression, includeRoot, false)?.ToList() ?? new List<T>();
            }

            if (expression.IsChained)
            {
                T node = startNode;
                int lastChain = expression.ChainStops.Count;
                for (int i = 0; i < lastChain && node != null; i++)
                {
                    node = Find(node, expression.GetClauses(i), expression, includeRoot, true, node);
                }
                if (node == null)
                {
                    return new List<T>();
                }
                IList<FindClause> lastClauses = expression.GetClauses(lastChain);
                T chainRoot = node;
                // includeRoot is forwarded, so the chain root itself can be returned. Each
                // candidate is tested against the last segment with constraints applied.
                return AllByCustom(chainRoot, t => expression.Match(t, lastClauses, false, chainRoot), includeRoot);
            }

            IList<ITargetElement> targets = new List<ITargetElement>();
            // FindAllRecursively uses the single-argument Match, which for a non-hierarchical
            // expression tests all clauses and constraints.
            FindAllRecursively(startNode, expression, ref targets,includeRoot);
            return targets.Cast<T>().ToList();
        }
       

        /// <summary>
        /// With a hierarchical clause, only the first one is used, and the subclass locates a
        /// single candidate from it. The remaining clauses must match that candidate, or the result
        /// is default with no further search. Otherwise the start node is tested if includeRoot is
        /// set, then its descendants.
        /// </summary>
        private T Find(T startNode, IList<FindClause> clauses,V expression, bool includeRoot, bool ignoreContraints, T root)
        {
            if (clauses.Any(c => c.IsHierarchical))
            {
                FindClause hc = clauses.First(c => c.IsHierarchical);
                T startPath = FindUsingHierarchicalClause(startNode, (R)hc, includeRoot);
                IList<FindClause> nonHierarchicalClauses = clauses.Where(c => !c.IsHierarchical).ToList();
                if (nonHierarchicalClauses.Count == 0)
                {
                    return startPath;
                }

                if (startPath != null)
                {
                    if (expression.Match(startPath, nonHierarchicalClauses, ignoreContraints))
                    {
                        return startPath;
                    }
                }
                return default(T);
            }
            if (includeRoot && expression.Match(startNode, clauses, ignoreContraints))
            {
                return startNode;
            }

            return (T) SearchUsingNonHierarchialMatch(startNode, clauses,expression, ignoreContraints, root);
        }

        /// <summary>
        /// The first hierarchical clause produces candidates, and the remaining clauses filter
        /// them. With no other clauses the candidates are returned as produced, possibly null. If
        /// no candidate survives, the result is null rather than an empty sequence.
        /// </summary>
        private IEnumerable<T> FindAllHierarchical(T startNode, IList<FindClause> clauses, V expression, bool includeRoot, bool ignoreContraints)
        {
            FindClause hc = clauses.First(c => c.IsHierarchical);
            if (hc == null)
            {
                throw new NotSupportedException("The following expression does not contain hierarchical clauses '" + expression.StringRepresentation + "'");
            }

            IEnumerable<T> startPath = FindAllUsingHierarchicalClause(startNode, (R)hc, includeRoot);
            IList<FindClause> nonHierarchicalClauses = clauses.Where(c => !c.IsHierarchical).ToList();
            if (nonHierarchicalClauses.Count == 0)
            {
                return startPath;
            }

            if (startPath != null && startPath.Any())
            {
                List<T> result = new List<T>();
                foreach (T target in startPath)
                {
                    if (expression.Match(target, nonHierarchicalClauses, ignoreContraints))
                    {
                        result.Add(target);
                    }
                }

                if(!result.Any())
                {
                    return null;
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Pre-order and excludes startNode; returns the first descendant that passes, or null.
        /// </summary>
        private ITargetElement SearchUsingNonHierarchialMatch(ITargetElement startNode, IList<FindClause> clauses, V expression, bool ignoreConstraints, T root)
        {
            ITargetElement[] children = startNode.GetChildren();

            foreach (ITargetElement child in children)
            {
                if (expression.Match(child, clauses, ignoreConstraints, root))
                {
                    return child;
                }

                ITargetElement node = SearchUsingNonHierarchialMatch(child, clauses, expression, ignoreConstraints, root);
                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// includeRoot is honoured only at the top level. Recursive calls pass false because their
        /// loop has already tested each child, so no node is added twice. Parents come before their
        /// descendants.
        /// </summary>
        private void FindAllRecursively(ITargetElement startNode, V expression, ref IList<ITargetElement> elements, bool includeRoot)
        {
            ITargetElement[] children = startNode.GetChildren();
            if(includeRoot && expression.Match(startNode))
            {
                elements.Add(startNode);
            }

            foreach (ITargetElement child in children)
            {
                if (expression.Match(child))
                {
                    elements.Add(child);
                }

                FindAllRecursively(child, expression, ref elements, false);
            }
        }
       
        /// <summary>
        /// The first node under startNode, startNode included, that customLogic accepts.
        /// </summary>
        public T ByCustom(T startNode, Predicate<T> customLogic)
        {
            return ByCustom(startNode, customLogic, true);
        }

        /// <summary>
        /// The recursive call passes false because the loop has already tested the child. Each
        /// child is cast to T.
        /// </summary>
        public virtual T ByCustom(T startNode, Predicate<T> customLogic, bool includeRoot)
        {
            if(includeRoot && customLogic(startNode))
            {
                return startNode;
            }

            ITargetElement[] children = startNode.GetChildren();
            foreach(ITargetElement child in children)
            {
                if(customLogic((T)child))
                {
                    return (T)child;
                }

                ITargetElement node = (ITargetElement)ByCustom((T)child, customLogic, false);
                if (node != null)
                {
                    return (T)node;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Recursion passes true, so each descendant is tested exactly once by its own call, and
        /// results come out in pre-order.
        /// </summary>
        public virtual IList<T> AllByCustom(T startNode, Predicate<T> customLogic, bool includeRoot)
        {
            List<T> result = new List<T>();

            if(includeRoot && customLogic(startNode))
            {
                result.Add(startNode);
            }

            ITargetElement[] children = startNode.GetChildren();
            foreach (ITargetElement child in children)
            {
                result.AddRange(AllByCustom((T)child, customLogic, true));
            }

            return result;
        }

        /// <summary>
        /// expPath is split on '/' with empty entries dropped. Each segment is "tag[n]", the nth
        /// zero-based child with that tag name (case-insensitive), or "tag[text]", the first child
        /// with that tag that a clause built from the text matches. On a miss, failureLocation is
        /// the last node reached. Any exception, such as a segment without '[', is reported and
        /// yields default.
        /// </summary>
        public T FindUsingExpressionPath(T startNode, string expPath, out T failureLocation)
        {
            failureLocation = default(T);

            try
            {
                if (startNode == null)
                {
                    return default(T);
                }

                string[] pathList = expPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                T currentNode = startNode;
                foreach (string p in pathList)
                {
                    T nextNode = default(T);
                    ITargetElement[] childen = currentNode.GetChildren();


                    string nodeName;
                    int nodeIndex;
                    string find;

                    if (IsIndexed(p, out nodeName, out nodeIndex, out find))
                    {
                        // The nth same-tag child needs at least n+1 children, so a shorter child
                        // list is skipped.
                        if (childen.Length > nodeIndex)
                        {
                            // The counter moves only on a tag match and is compared after every
                            // child. Example: children [span, div, div] with index 1 match at the
                            // third child.
                            int currentTagIndex = -1;
                            foreach (ITargetElement child in childen)
                            {
                                if(child.ParsedElement.TagName.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
                                {
                                    currentTagIndex++;
                                }

                                if (nodeIndex == currentTagIndex)
                                {
                                    nextNode = (T)child;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // R must have a public constructor that takes one string; otherwise
                        // Activator throws and the outer catch returns default.
                        R clause = CreateClause(find);
                        if (clause != null)
                        {
                            foreach (ITargetElement child in childen)
                            {
                                if (child.ParsedElement.TagName.Equals(nodeName, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (clause.Match(child))
                                    {
                                        nextNode = (T)child;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (nextNode == null)
                    {
                        failureLocation = currentNode;
                        return default(T);
                    }

                    currentNode = nextNode;
                }

                return currentNode;

            }
            catch (Exception e)
            {
                TraceInfo.Error.ReportException(e);
                return default(T);
            }
        }

        /// <summary>
        /// The text before the first '[' is the tag name, and the text after it, without trailing
        /// ']', is the bracket content. Example: "div[2]" gives ("div", 2, true). "a[x]" gives
        /// clause "x" and false. Only the second '['-separated piece is read.
        /// </summary>
        private bool IsIndexed(string segment, out string nodeName, out int nodeIndex, out string clause)
        {
            clause = string.Empty;
            nodeIndex = -1;
            string[] parts = segment.Split(new char[] { '[' });

            nodeName = parts[0];
            string s = parts[1].TrimEnd(']');
            if (!int.TryParse(s, out nodeIndex))
            {
                clause = s;
                return false;
            }
            return true;

        }

        private R CreateClause(string clause)
        {
            return (R)Activator.CreateInstance(typeof(R), new object[] { clause });
        }

        /// <summary>
        /// Returns the zero-based position of the element among siblings with the same tag name,
        /// the same kind of count the indexed form of FindUsingExpressionPath consumes. The element
        /// is identified by AbsoluteTagIndex. Example: siblings [div, span, div(target)] give 1. It
        /// returns -1 when there is no parent.
        /// </summary>
        internal static int GetTagIndexAmongSiblings(ITargetElement element)
        {
            if (element.GetParent() == null)
            {
                return -1;
            }

            int result = -1;
            ITargetElement[] siblings = element.GetParent().GetChildren();
            foreach (ITargetElement sibling in siblings)
            {
                if (sibling.ParsedElement.AbsoluteTagIndex == element.ParsedElement.AbsoluteTagIndex)
                {
                    result++;
                    break;
                }

                if (sibling.ParsedElement.TagName.Equals(element.ParsedElement.TagName))
                {
                    result++;
                }
            }
            return result;
        }
        #endregion Methods
    }
}
