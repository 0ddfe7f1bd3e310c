using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A click on a hyperlink: its address and target; a handler that sets Handled stops the default navigation.
    /// </summary>
    public class HyperlinkClickedEventArgs : EventArgs
    {
        public HyperlinkClickedEventArgs(string url, HyperlinkTargets target)
        {
            this.URL = url;
            this.HyperlinkTarget = target;
        }

        public string URL { get; private set; }

        public HyperlinkTargets HyperlinkTarget { get; private set; }

        public bool Handled { get; set; }
    }
}
