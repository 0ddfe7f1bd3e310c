/*
 * Holds one file path and a flag saying whether that file should be checked in. It raises
 * PropertyChanged so a bound view can update, but only when a value actually changes.
 */
using System;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
    internal class CheckinItem : INotifyPropertyChanged
    {
        #region Fields
        private bool _shouldCheckin;
        private string _filePath;
        #endregion

        public CheckinItem(bool shouldCheckin, String path)
        {
            _shouldCheckin = shouldCheckin;
            _filePath = path;
        }

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties
        public bool ShouldCheckIn
        {
            get
            {
                return _shouldCheckin;
            }
            set
            {
                // Assigning the same flag value does nothing and raises no event.
                if (_shouldCheckin != value)
                {
                    _shouldCheckin = value;
                    OnPropertyChanged("ShouldCheckIn");
                }
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                // Paths that differ only in letter case count as equal, so "C:\A.txt" replacing
                // "c:\a.txt" keeps the old text and raises no event.
                if (!String.Equals(_filePath, value, StringComparison.OrdinalIgnoreCase))
                {
                    _filePath = value;
                    OnPropertyChanged("FilePath");
                }
            }
        }
        #endregion

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
