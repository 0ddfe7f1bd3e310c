/*
 * Builds a find expression for XAML elements from clause strings. Each clause is parsed into a
 * XamlFindClause and ranked by its search type before it is kept.
 */
using System;
using ArtOfTest.Common;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;



namespace ArtOfTest.WebAii.Silverlight
{
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Serializable]
    public class XamlFindExpression : FindExpression<XamlFindClause>
    {
        public XamlFindExpression(params string[] findClauses)
            : base(findClauses)
        {
        }

        public XamlFindExpression()
        {
            
        }



        /// <summary>
        /// Priorities run XamlTag 0, Uid 1, TagIndex 2, and 5 for any other type. A clause parsed
        /// as UnKnown also gets 5 but is never added to FindClauses.
        /// </summary>
        public override void AddClause(string clause)
        {
            XamlFindClause xfe = new XamlFindClause(clause);

            switch (xfe.SearchType)
            {
                case XamlSearchType.XamlTag:
                    xfe.Priority = 0;
                    break;
                case XamlSearchType.Uid:
                    xfe.Priority = 1;
                    break;
                case XamlSearchType.TagIndex:
                    xfe.Priority = 2;
                    break;
                default:
                    xfe.Priority = 5;
                    break;

            }

            if (xfe.SearchType != XamlSearchType.UnKnown)
            {
                FindClauses.Add(xfe);
            }
        }



        /// <summary>
        /// XamlSearchType is the enum that classifies this expression's clauses.
        /// </summary>
        public override Type SupportedSearchType
        {
            get
            {
                return typeof(XamlSearchType);
            }
        }
    }
}
