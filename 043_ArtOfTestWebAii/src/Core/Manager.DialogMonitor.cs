using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Core
{
    public partial class Manager
    {
        private DialogMonitor _dialogMonitor;

        /// <summary>
        /// Watches this manager's browsers for dialogs and hands them to the dialog handlers added
        /// to it (see DialogMonitor). It starts with Start(), and is stopped when the manager is
        /// disposed.
        /// </summary>
        public DialogMonitor DialogMonitor
        {
            get
            {
                if (_dialogMonitor == null)
                {
                    _dialogMonitor = new DialogMonitor(this);
                }
                return _dialogMonitor;
            }
        }
    }
}
