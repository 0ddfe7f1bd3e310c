using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;


namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Determines how Designer should automatically pause
    /// </summary>
    public enum AutoPauseOptions
    {
        /// <summary>
        /// Conditions on which the designer pauses a run; Never disables automatic pausing.
        /// </summary>
        Never,
        OnFindError,
        OnVerifyError,
        OnAllErrors,
        OnWaitError,
    }

}
