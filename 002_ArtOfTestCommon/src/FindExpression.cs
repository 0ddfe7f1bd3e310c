using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Linq;

namespace ArtOfTest.Common
{
    /// <summary>
    /// A find expression keeps its clauses in one flat list; chain stops are indexes into that list
    /// where each chained sub-search begins.
    /// </summary>
    [Serializable] 
    [DataContract(Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public abstract class FindExpression<T> : IFindExpression where T : FindClause
    {
        private List<T> _clauses;
        private List<Int32> _chainStops;
        private List<HierarchyConstraint> _constraints;
        private bool _hasRootClause;
        private List<T> _deserializingClauses;
        private List<HierarchyConstraint> _deserializingConstraints;

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public FindExpression()
        {
            // All three lists start empty, so an expression built with no clauses matches nothing.
            _clauses = new List<T>();
            _chainStops = new List<Int32>();
            _constraints = new List<HierarchyConstraint>();
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="findClauses">one ore more clauses to build the find expression</param>
        public FindExpression(params string[] findClauses) : this()
        {
            // Each string is one clause, or a single "|" marking the end of a chain.
            Initialize(findClauses);
        }

        #endregion

        #region Public api

        /// <summary>
        /// Call to append this expression to another one
        /// </summary>
        /// <param name="expression">other expression to be appended</param>
        public void AppendChain(IFindExpression expression)
        {
            // Only the clause strings of the other expression are copied; its hierarchy
            // constraints are not appended.
            AppendClauses(true, expression.Clauses);
        }

        /// <summary>
        /// Call to append more clauses to the end of these clauses
        /// </summary>
        /// <param name="asChain">If true, places the |(pipe) character between this set and the appended set inicatung as chain</param>
        /// <param name="clausesToAppend">set of clauses to append</param>
        public void AppendClauses(bool asChain, params string[] clausesToAppend)
        {
            List<string> list = new List<string>();
            // The current clauses are rebuilt from their string form, pipes included, so the
            // existing chain stops survive the re-parse.
            list.AddRange(Clauses);
            if (asChain)
            {
                list.Add(FindSpecialChars.Pipe.ToString());
            }

            list.AddRange(clausesToAppend);
            // Initialize clears and re-parses everything, so clause objects held from before this
            // call are no longer part of the expression.
            Initialize(list.ToArray());
        }

        /// <summary>
        /// Given an expression, parses the expression into the FindExpression data structures
        /// </summary>
        /// <param name="clauses"></param>
        public virtual void Initialize(String[] clauses)
        {
            // The constraint list is not cleared here, so constraints added earlier outlive a
            // re-parse.
            _clauses.Clear();
            _chainStops.Clear();
            _hasRootClause = false;
            
            foreach (string clause in clauses)
            {
                if (IsPipe(clause))
                {
                    // A stop records the current clause count. For example, "a=1", "|", "b=2"
                    // gives clause list [a, b] and stops [1].
                    MarkEndChain();
                }
                else
                {
                    // Derived classes parse the string and add to _clauses; the count check allows
                    // for an AddClause that adds nothing.
                    AddClause(clause);
                    if (_clauses.Count > 0)
                    {
                        T newClause = _clauses.Last();
                        if (!newClause.IsHierarchical || !_hasRootClause)
                        {
                            T lastClause = _clauses.Last();
                            if(lastClause.IsHierarchical)
                            {
                                // Set by the first hierarchical clause in each chain segment;
                                // MarkEndChain resets it for the next segment.
                                _hasRootClause = true;
                            }
                        }
                    }
                }
            }

            // Sort the clauses by priority to get more efficient search.
            _clauses = OrderByPriority(_clauses);
        }

        /// <summary>
        /// returns true or false whether the passed node matches the clauses contained in this
        /// find expression.
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public virtual bool Match(ITargetElement target)
        {
            // Without chains or hierarchical clauses, every clause can be tested against the
            // target on its own.
            if (!HasHierarchicalDependency)
            {
                // Just process the normal clause list
                return Match(target, _clauses.Cast<FindClause>().ToList(), false);
            }
            else
            {
                IAutomationHost host = target.Host;
                if (host != null)
                {
                    // Hierarchical expressions cannot be checked on one element alone. The host
                    // runs a full search, and the target matches only if it is the element that
                    // search finds.
                    ITargetElement hostMatch = host.LocateInHost(this.Clauses);
                    return (hostMatch != null) && (hostMatch.GetUniqueHashCode() == target.GetUniqueHashCode());
                }
                else
                {
                    // The message text goes into the parameter-name slot of ArgumentNullException.
                    throw new ArgumentNullException("To match hierarchical expression the target must have a host. The host is null.");
                }
            }
        }

        /// <summary>
        /// Every clause must match (AND). Constraints are checked only after all clauses pass.
        /// </summary>
        public bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints)
        {
            // No clause, no match.
            if (clauses.Count == 0)
            {
                // An empty clause list never matches, rather than matching every element.
                return false;
            }

            bool isMatch = clauses.All(c => c.Match(target));
            if (isMatch && HasConstraints && !ignoreConstraints)
            {
                return CheckConstraints(target);
            }
            else
            {
                return isMatch;
            }
        }

        public virtual bool CheckConstraints(ITargetElement target)
        {
            // Every constraint must hold. With no constraints, All returns true.
            return _constraints.All(c => c.Validate(target));
        }

        /// <summary>
        /// Gets the clauses of the given chain, or all clauses when the chain index is -1.
        /// </summary>
        public IList<FindClause> GetClauses(Int32 chainIndex)
        {
            // if chainIndex is -1 or if there are no chain stops, then return all Clauses
            if(chainIndex == -1)
            {
                return _clauses.Cast<FindClause>().ToList();
            }

            // The last chain has no stop after it, so it runs to the end of the list.
            int endIndex = _clauses.Count;
            // Example: with 5 clauses and stops [2], chain 0 is [0,2) and chain 1 is [2,5). An
            // index above the stop count throws.
            if (chainIndex < _chainStops.Count)
            {
                endIndex = _chainStops[chainIndex];
            }
            int startIndex = 0; // for first clause
            if(chainIndex != 0)
            {
                startIndex = _chainStops[chainIndex - 1];
            }
            return _clauses.GetRange(startIndex, (endIndex - startIndex)).Cast<FindClause>().ToList();
        }

        public virtual void AddHierarchyConstraint(HierarchyConstraint constraint)
        {
            _constraints.Add(constraint);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Clauses are sorted by name in the output, so the same clauses in a different order
            // print the same text.
            if (_chainStops.Count == 0)
            {
                // Not chained
                List<FindClause> clauses = new List<FindClause>(GetClauses(-1));

                // Sort by name so all clauses are alphabetical
                clauses.Sort(delegate(FindClause c1, FindClause c2)
                {
                    return String.Compare(c1.Name, c2.Name); 
                });

                for (int i = 0; i < clauses.Count; i++)
	            {
                    FindClause c = clauses[i];
                    sb.Append(c.ToString());
                    if (i + 1 < clauses.Count)
                    {
                        // Not the last element, append an 'And'
                        sb.Append(" AND ");
                    }
	            }                    
            }
            else
            {
                // N stops mean N+1 chains, hence the <= bound.
                for (int i = 0; i <= _chainStops.Count; i++)
                {
                    List<FindClause> clauses = new List<FindClause>(GetClauses(i));

                    // Sort by name so all clauses are alphabetical
                    clauses.Sort(delegate(FindClause c1, FindClause c2)
                    {
                        return String.Compare(c1.Name, c2.Name);
                    });

                    for (int j = 0; j < clauses.Count; j++)
                    {
                        FindClause c = clauses[j];
                        sb.Append(c.ToString());
                        if (j + 1 < clauses.Count)
                        {
                            // Not the last element, append an 'And'
                            sb.Append(" AND ");
                        }
                    }
                    if (i < _chainStops.Count)
                    {
                        // Not the last N+1 Chain of Expressions, append a 'Then'
                        sb.Append(" THEN UNDER NODE FIND ");
                    }

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the string representation of the expression
        /// </summary>
        public string StringRepresentation
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _clauses.Count; i++)
                {
                    // A stop index marks the first clause of the next chain, so the pipe goes
                    // before that clause.
                    if (_chainStops.Contains(i))
                    {
                        sb.Append("|,");
                    }
                    sb.Append(_clauses[i].Clause);
                    sb.Append(',');
                }
                // Trimming removes the trailing comma. It would also remove commas at either end
                // of a clause's own text.
                return sb.ToString().Trim(',');
            }
        }

        /// <summary>
        /// Gets an array of clauses that represent all the clauses in the expression.
        /// </summary>
        public string[] Clauses
        {
            get
            {
                List<string> list = new List<string>();
                for (int i = 0; i < _clauses.Count; i++)
                {
                    // This produces the same pipe layout that Initialize parses, so the result
                    // round-trips through AppendClauses.
                    if (_chainStops.Contains(i))
                    {
                        list.Add(FindSpecialChars.Pipe.ToString());
                    }
                    list.Add(_clauses[i].Clause);
                }
                return list.ToArray();
            }
        }

        public void Update(string[] expression)
        {
            Initialize(expression);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The private setters copy the incoming list. The serializer uses them on deserialize.
        /// </summary>
        [DataMember(Name = @"Clauses")]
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

        public bool IsChained
        {
            get
            {
                return _chainStops.Count > 0;
            }
        }

        public bool HasConstraints
        {
            get
            {
                return _constraints.Count > 0;
            }
        }

        [DataMember(Name = @"Constraints")]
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

        [DataMember(Name = @"ChainStops")]
        public IList<Int32> ChainStops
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

        public bool HasHierarchicalDependency
        {
            get 
            {
                // Any chain needs each later search to run under the earlier result, so it counts
                // as a hierarchical dependency.
                if (IsChained)
                {
                    return true;
                }
                else
                {
                    return _clauses.Any(c => c.IsHierarchical);
                }
            }
        }

        public abstract void AddClause(string clause);

        public abstract Type SupportedSearchType { get; }

        #endregion


        #region Private Methods

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // Data-contract deserialization skips constructors, so lists that may not be in the
            // stream are created here.
            _chainStops = new List<int>();
            _deserializingClauses = new List<T>();
            _deserializingConstraints = new List<HierarchyConstraint>();
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
        }

        private void MarkEndChain()
        {
            // Pipes in a row, or a pipe first, record stops that mark empty chains.
            _chainStops.Add(_clauses.Count);
            _hasRootClause = false;
        }

        private bool IsPipe(string s)
        {
            return s.Length == 1 && s[0] == FindSpecialChars.Pipe;
        }

        /// <summary>
        /// Sorting happens within each chain only. Clauses never cross a stop, so the stop indexes
        /// stay valid.
        /// </summary>
        private List<T> OrderByPriority(List<T> clauses)
        {
            List<T> orderedClauses = new List<T>();

            int index = 0; // represents the chain index (0 = head index, >0 = remainder)
            foreach (int stop in _chainStops)
            {
                List<T> range = clauses.GetRange(index, stop - index);
                // OrderBy is stable, so clauses with equal priority keep the order they were
                // written in.
                orderedClauses.AddRange(range.OrderBy(c => c.Priority));
                index = stop;
            }

            List<T> remainder = clauses.GetRange(index, clauses.Count - index);
            orderedClauses.AddRange(remainder.OrderBy(c => c.Priority));

            return orderedClauses;
        }

        #endregion
    }
}
