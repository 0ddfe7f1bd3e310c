namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Specifies when a step pauses.
    /// </summary>
    public enum StepPauseType
    {
        /// <summary>
        /// Before and After are separate values; there is no member for pausing both before and
        /// after a step.
        /// </summary>
        None = 0,
        Before = 1,
        After = 2,
    }
}
