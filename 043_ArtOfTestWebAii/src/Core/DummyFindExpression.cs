/*
 * Builds find expressions made only of DummyFindClause objects and reports DummySearchType as the
 * supported search type.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Core
{
    [DataContractAttribute(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Serializable]
    public class DummyFindExpression : ArtOfTest.Common.FindExpression<DummyFindClause>
    {
        public DummyFindExpression(params string[] findClauses)
            : base(findClauses) { }

        public DummyFindExpression() { }

        public override void AddClause(string clause)
        {
            var fc = new DummyFindClause(clause);
            // All clauses share priority 0, so no clause is ranked ahead of another.
            fc.Priority = 0;
            FindClauses.Add(fc);
        }

        public override Type SupportedSearchType
        {
            get { return typeof(DummySearchType); }
        }
    }
}
