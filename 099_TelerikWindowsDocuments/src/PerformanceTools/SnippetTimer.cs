using System;
using System.Windows;

namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Measure how much time a given snippet took and display a message window to the user.
    /// </summary>
    public class SnippetTimer : IDisposable
    {
        private DateTime startTime;

        public SnippetTimer()
        {
            // The start is taken from wall-clock time, so a system clock change during the snippet
            // skews the elapsed figure.
            this.startTime = DateTime.Now;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The elapsed time is shown in milliseconds, unformatted, in a blocking message box.
            double timeElapsed = (DateTime.Now - this.startTime).TotalMilliseconds;
            MessageBox.Show(timeElapsed.ToString());
        }

        #endregion
    }
}
