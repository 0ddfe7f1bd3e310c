namespace ArtOfTest.Common
{
    /// <summary>
    /// Defines a set of possible outcomes for how the element wait conditions ended.
    /// </summary>
    public enum WaitResultType
    {
        /// <summary>
        /// NotSet is the default value before a wait has finished.
        /// </summary>
        NotSet,
        ConditionMet,
        TimedOut,
        ErrorAbort,
        ElementNotFound
    }
}
