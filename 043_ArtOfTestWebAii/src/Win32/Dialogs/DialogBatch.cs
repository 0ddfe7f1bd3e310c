using System.Collections.Generic;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// The dialogs that one dialog handler step of a test handles, added to the dialog monitor
    /// together (DialogMonitor.AddDialogBatches) and removed together when the test's run ends
    /// (DialogMonitor.RemoveAllBatchDialogs).
    /// </summary>
    public class DialogBatch
    {
        private readonly List<IDialog> _dialogs = new List<IDialog>();

        public List<IDialog> Dialogs
        {
            get { return _dialogs; }
        }
    }
}
