using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Linq;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The DataContract namespace is part of the serialized form and must stay stable.
    /// </summary>
    [DataContractAttribute(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Serializable]
    public class HtmlFindExpression : FindExpression<HtmlFindClause>, System.Collections.IEnumerable
    {
        public HtmlFindExpression(params string[] findClauses)
            :base(findClauses) { }

        public HtmlFindExpression() { }

        /// <summary>
        /// Adds a clause, so that a collection initializer can list the clauses.
        /// </summary>
        public void Add(string clause)
        {
            AddClause(clause);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return FindClauses.GetEnumerator();
        }

        public override void AddClause(string clause)
        {
            HtmlFindClause fc = new HtmlFindClause(clause);

            // A lower Priority is evaluated first, so the cheap tag-name test runs before tag
            // index and all other clause types.
            switch (fc.SearchType)
            {
                case HtmlSearchType.TagName: 
                    fc.Priority = 0; 
                    break;
                    case HtmlSearchType.TagIndex: 
                    fc.Priority = 1; 
                    break;
                default: 
                    fc.Priority = 5; 
                    break;
            }

            FindClauses.Add(fc);
        }

        public override Type SupportedSearchType
        {
            get { return typeof(HtmlSearchType); }
        }

        public override bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints)
        {
            return Match(target, clauses, ignoreConstraints, null);
        }

        /// <summary>
        /// Returns false for an empty clause list. GroupIndex cannot be tested on the element
        /// alone, so it is checked after the remaining clauses by the target's position among all
        /// elements that match them.
        /// </summary>
        public override bool Match(ITargetElement target, IList<FindClause> clauses, bool ignoreConstraints, ITargetElement root)
        {
            if (clauses.Count == 0)
                return false;

            //#1831 - The GroupIndex should be handled in a different way in order to avoid the scenario when the match
            //with the target element is not true due to the GroupIndex.
            //If we have GroupIndex, first we are checking for the other clauses, then we should find the index of the 
            //target ITarget in a new find expression(based on newly formed one) based on the root ITarget. After that, we are checking
            //if the target index is equal to the GroupIndex of the GroupIndex clause.

            List<FindClause> modifiedClauses = clauses.Where(x => ((HtmlFindClause)x).SearchType != HtmlSearchType.GroupIndex).ToList();
            bool isMatching = modifiedClauses.All(c => c.Match(target));
            // Runs only when at least one GroupIndex clause was removed; only the first such
            // clause is checked.
            if (isMatching && modifiedClauses.Count != clauses.Count)
            {
                Element element = root as Element;
                // Searches under root when it is an Element and otherwise across the whole
                // browser; a host that is not a Browser throws NullReferenceException.
                Find find = element != null ? new Find(element) : (target.Host as Browser).Find;
                HtmlFindExpression expression = new HtmlFindExpression(modifiedClauses.Select(fc => fc.Clause).ToArray());
                HtmlFindClause groupIndexClause = clauses.FirstOrDefault(x => ((HtmlFindClause)x).SearchType == HtmlSearchType.GroupIndex) as HtmlFindClause;
                // A zero-based position: a GroupIndex of 0 matches the first element found, and a
                // target not found gives -1, which never matches.
                isMatching &= find.AllByExpression(expression).ToList<ITargetElement>().IndexOf(target) == groupIndexClause.GroupIndex;
            }

            // Constraints are checked only after the clauses match, and are skipped when the
            // caller asks to ignore them.
            if (isMatching &&
                this.HasConstraints && !ignoreConstraints)
            {
                return this.CheckConstraints(target);
            }

            return isMatching;
        }
    }
}
