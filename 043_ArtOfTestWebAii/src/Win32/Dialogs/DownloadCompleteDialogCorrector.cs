using System;
using System.IO;
using System.Threading;
using System.Windows.Automation;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// This class has to be implemented due to the way IE downloads files.
    /// IE's exe reports to the system that the file was downloaded and the
    /// file is available, and after that we need a means to detect when
    /// the IE's exe really downloads the file.
    /// </summary>
    internal class DownloadCompleteDialogCorrector : IDownloadCompleteDialogCorrector
    {
        /// <summary>
        /// Starts as the expected path and may be replaced with the full path the watcher reports,
        /// since some browsers report an incomplete path.
        /// </summary>
        private string _fileName;
        private string _partFileName;

        private FileSystemWatcher _watcher = new FileSystemWatcher();
        private Timer _checkTimer;
        private DateTime _startTime;
        private readonly BaseDialog _startDialog;
        private readonly BaseDialog _completeDialog;

        private bool _completeDialogHandled;
        internal bool CompleteDialogHandled
        {
            get { return _completeDialogHandled; }
            private set { _completeDialogHandled = value; }
        }

        /// <summary>
        /// Constructor of the corrector class
        /// </summary>
        public DownloadCompleteDialogCorrector(BaseDialog startDialog, BaseDialog completeDialog, string fileName)
        {
            if (!String.IsNullOrEmpty(fileName))
            {
                FileName = fileName;
                // A file with this name next to the target means the download is still in
                // progress; PeriodicCheck waits until it is gone.
                this._partFileName = FileName + ".part";
            }

            _startDialog = startDialog;
            _completeDialog = completeDialog;

            SetupFileWatcher();
        }

        /// <summary>
        /// The event handler for file creation event.
        /// </summary>
        private void OnFileCreated(object sender, FileSystemEventArgs e)
        {
            // This is a substring match, so any created file whose path contains the expected name
            // counts, except its ".part" companion.
            if (e.FullPath.Contains(_fileName) && !e.FullPath.EndsWith(".part"))
            {
                // A ".partial" temp file must not replace the real target name, but it still stops
                // the watcher.
                if (!e.FullPath.EndsWith(".partial"))
                {
                    _fileName = e.FullPath; //sets the full name of the file including paths, some browser don't provide the proper full path
                    this._partFileName = _fileName + ".part";
                }

                // Only the first matching creation is needed, so the watcher is stopped and
                // released at once.
                this._watcher.EnableRaisingEvents = false;
                this._watcher.Dispose();
            }
        }

        /// <summary>
        /// The main detection routine which is called with the time interval defined in Start.
        /// </summary>
        private void PeriodicCheck(object state)
        {
            // if no dialog is being handled
            if (_startDialog.CurrentState != DialogCurrentState.Handled)
                return;

            // The first tick after the start dialog is handled is skipped, giving the browser one
            // more second before the file is trusted.
            if (_firstCheck)
            {
                _firstCheck = false;
                return;
            }

            if (File.Exists(_fileName))
            {
                // if file is not currently being downloaded
                if (File.GetLastAccessTime(_fileName).CompareTo(_startTime.AddSeconds(-2.0)) > 0
                    && !File.Exists(_partFileName))
                {
                    // The complete dialog is pressed only if it matches the active browser window,
                    // but it is marked handled either way so waiting code does not time out.
                    if (_completeDialog.MatchesUIAutomationElement(AutomationElement.FromHandle(Manager.Current.ActiveBrowser.Window.Handle)))
                    {
                        _completeDialog.Handle();
                    }

                    _completeDialog.CurrentState = DialogCurrentState.Handled;
                    _completeDialog.HandleCount++;

                    // Disposing the timer inside its own callback stops further ticks, so
                    // completion is reported once.
                    _checkTimer.Dispose();
                }
            }
        }

        /// <summary>
        /// The name of the file that we are downloading
        /// </summary>
        public string FileName
        {
            get { return (_fileName); }
            set
            {
                if (_fileName != value)
                {
                    // The environment is expanded and the path made absolute so the watcher
                    // directory and File.Exists refer to the same place.
                    _fileName = new DirectoryInfo(Environment.ExpandEnvironmentVariables(value)).FullName;
                }
            }
        }

        private bool _firstCheck = true;

        /// <summary>
        /// Setup the internal FileSystemWatcher to watch for the downloaded file creation.
        /// </summary>
        private void SetupFileWatcher()
        {
            string dir = Path.GetDirectoryName(_fileName);

            // When the directory does not exist, no watcher is attached and detection relies only
            // on the timer polling _fileName.
            if (Directory.Exists(dir))
            {
                this._watcher = new FileSystemWatcher();
                this._watcher.Path = dir;
                this._watcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess);
                this._watcher.Created += OnFileCreated;
                this._watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Start the corrector.
        /// </summary>
        public void Start()
        {
            // save the current time
            _startTime = DateTime.Now;

            // setup the timer for file download
            this._checkTimer = new Timer(PeriodicCheck, null, 1500, 1000);
        }

        /// <summary>
        /// Stop the corrector, can be called by the user manually.
        /// </summary>
        public void Stop()
        {
            // Start must have been called first, because _checkTimer is only created there.
            _checkTimer.Dispose();

            this._watcher.Created -= OnFileCreated;
            this._watcher.Dispose();
        }

    }
}
