using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    using ArtOfTest.WebAii.Design.ProjectModel;

    /// <summary>
    /// Event args that pass a light run result
    /// </summary>
    public class LightRunResultEventArgs : EventArgs
    {
        /// <summary>
        /// Stored only for the lifetime of the event; the reference is passed through as given,
        /// with no copy made.
        /// </summary>
        LightRunResult lightRunResult;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="lightRunResult">a light run result</param>
        internal LightRunResultEventArgs(LightRunResult lightRunResult)
        {
            // A null result is accepted here, so handlers must check for null themselves.
            this.lightRunResult = lightRunResult;
        }

        /// <summary>
        /// A light run result
        /// </summary>
        internal LightRunResult LightRunResult
        {
            get
            {
                return lightRunResult;
            }
            set
            {
                // The setter is internal, so a handler in this assembly can swap the result before
                // later handlers see it.
                lightRunResult = value;
            }
        }
    }
}
