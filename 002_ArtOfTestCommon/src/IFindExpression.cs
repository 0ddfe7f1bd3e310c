using System;
using System.Collections.Generic;

namespace ArtOfTest.Common
{
    /// <summary>
    /// This is the contract used by the crawlers and hosts.
    /// </summary>
    public interface IFindExpression
    {  
        bool Match(ITargetElement target);

        /// <summary>
        /// The same matching is used for each chain segment. Here callers supply the clause subset
        /// and decide whether constraints apply.
        /// </summary>
        bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints);

        bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints, ITargetElement root);

        /// <summary>
        /// Gets a flat list index of the chain of clauses in this expession.  Pipe characters are ommiteded.
        /// </summary>
        /// <param name="chainIndex"></param>
        /// <returns></returns>
        IList<FindClause> GetClauses(int chainIndex);
        
        /// <summary>
        /// Initialize replaces all clauses and chain stops.
        /// </summary>
        void Initialize(string[] clauses);

        bool IsChained { get; }
        IList<HierarchyConstraint> Constraints { get; }
        IList<int> ChainStops { get; }

        bool HasHierarchicalDependency { get; }
        string StringRepresentation { get; }
        Type SupportedSearchType { get; }
        String[] Clauses { get; }

        void AppendChain(IFindExpression expression);
        void AppendClauses(bool asChain, params string[] clausesToAppend);
        void Update(string[] expression);
    }
}
