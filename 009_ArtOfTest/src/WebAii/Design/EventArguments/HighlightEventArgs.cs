using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// The state the recorder's highlight button was switched to.
    /// </summary>
    public class HighlightEventArgs : EventArgs
    {
        bool _isChecked;

        public HighlightEventArgs(bool isChecked)
        {
            _isChecked = isChecked;
        }

        public bool IsChecked
        {
            get { return _isChecked; }
        }
    }
}
