using System;
using System.Windows;

namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Show how much memory is used in the scope of the code snippet.
    /// </summary>
    public class SnippetMemoryTester : IDisposable
    {
        private long totalMemBefore;

        public SnippetMemoryTester()
        {
            // Passing true collects garbage before reading, so the baseline leaves out garbage
            // that can already be reclaimed.
            this.totalMemBefore = GC.GetTotalMemory(true);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Collects again so the difference counts memory still reachable at disposal. The
            // result can be negative when the snippet freed memory.
            long totalMemAfter = GC.GetTotalMemory(true);

            MessageBox.Show("Memory used: " + (totalMemAfter - this.totalMemBefore));
        }

        #endregion
    }
}
