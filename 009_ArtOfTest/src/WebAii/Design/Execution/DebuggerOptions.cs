using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Options of the visual debugger for a run.
    /// </summary>
    [Serializable]
    public class DebuggerOptions
    {
        public bool IsEnabled { get; set; }

        /// <summary>
        /// The steps (their run-time ids) a debugged run pauses before.
        /// </summary>
        public List<Guid> BreakPoints { get; set; }

        public DebuggerOptions Clone()
        {
            return (DebuggerOptions)MemberwiseClone();
        }
    }
}
