/*
 * Carries the total result count and whether the search ended by cancellation. The count is the
 * sum of all chunks reported since the previous completion.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    #region References

    using System;

    #endregion //End of References

    public class FileSearchCompletedEventArgs : EventArgs
    {
        public FileSearchCompletedEventArgs(int filesCount, bool isCanceled = false)
        {
            this.FilesCount = filesCount;
            this.IsCanceled = isCanceled;
        }

        public int FilesCount { get; private set; }

        public bool IsCanceled { get; private set; }
    }
}
