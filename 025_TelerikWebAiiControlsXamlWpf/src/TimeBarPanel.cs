using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimeBarPanel.
    /// </summary>
    public class TimeBarPanel : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimeBarPanel class.
        /// </summary>
        public TimeBarPanel()
        {
        }
        #endregion

        #region Properties          

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Tag used to match this wrapper to the panel element.
                return "timebarpanel";
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current TimeBarPanel.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
