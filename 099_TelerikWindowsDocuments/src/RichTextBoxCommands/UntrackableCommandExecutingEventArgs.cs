using System;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A command that track changes cannot record is about to run; a handler that clears ShouldContinue stops it.
    /// </summary>
    public class UntrackableCommandExecutingEventArgs : EventArgs
    {
        public UntrackableCommandExecutingEventArgs(string commandDescription)
        {
            this.CommandDescription = commandDescription;
            this.ShouldContinue = true;
        }

        public string CommandDescription { get; private set; }

        public bool ShouldContinue { get; set; }

        public bool Handled { get; set; }
    }
}
