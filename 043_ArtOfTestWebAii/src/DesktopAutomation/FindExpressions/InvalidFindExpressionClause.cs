/*
 * Exception for a find expression clause that is not written as 'property=value'; its message
 * quotes the clause.
 */
using System;
namespace ArtOfTest.WebAii.DesktopAutomation.FindExpressions
{
    public class InvalidFindExpressionClause : Exception
    {
        /// <summary>
        /// The clause text is placed in the message exactly as passed, unchanged.
        /// </summary>
        public InvalidFindExpressionClause(string clause)
            : base(string.Format("Find expression clause '{0}' does not meet following format: 'property=value'.", clause))
        {
        }
    }
}
