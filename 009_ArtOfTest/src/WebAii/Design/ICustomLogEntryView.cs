using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Provides a custom view for a log entry
    /// </summary>
    interface ICustomLogEntryView
    {
        /// <summary>
        /// Returns the view control
        /// </summary>
        Control GetView();
    }
}
