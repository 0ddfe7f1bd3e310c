/*
 * Enumerations of find operators, string and number comparison kinds, range tests and end-tag
 * rules. FindClause.Parse picks a FindCompareType from the first character of a clause's value.
 */
namespace ArtOfTest.Common
{
    public enum FindOperators
    {
        AND,
        OR,
        PIPE
    }

    public enum FindCompareType
    {
        Exact,
        Contains,
        NotContain,
        StartsWith,
        EndsWith,
        RegEx,
        /// <summary>
        /// FindClause.Parse clears the value of Missing and Exists clauses after it strips their
        /// leading '-' or '+'.
        /// </summary>
        Missing,
        Exists
    }

    public enum NumberCompareType
    {
        Equals,
        LessThan,
        GreaterThan,
        LessThanOrEqual,
        GreaterThanOrEqual,
        NotEqual
    }

    public enum NumberRangeCompareType
    {
        InRange,
        OutsideRange
    }

    internal enum EndTagRule
    {
        Required,
        Optional,
        Forbidden /* or unknown */
    }
}
