using System;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Options of the visual debugger for a run.
    /// </summary>
    [Serializable]
    public class DebuggerOptions
    {
        public bool IsEnabled { get; set; }

        public DebuggerOptions Clone()
        {
            return (DebuggerOptions)MemberwiseClone();
        }
    }
}
