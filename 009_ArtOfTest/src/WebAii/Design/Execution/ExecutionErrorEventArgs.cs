using System;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// A run could not go on: the text of the error that stopped it.
    /// </summary>
    [Serializable]
    public class ExecutionErrorEventArgs : EventArgs
    {
        public ExecutionErrorEventArgs(string error)
        {
            Error = error;
        }

        public string Error { get; private set; }
    }
}
