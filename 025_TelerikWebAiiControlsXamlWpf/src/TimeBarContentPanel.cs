using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimeBarContentPanel control.
    /// </summary>
    public class TimeBarContentPanel : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimeBarContentPanel class.
        /// </summary>
        public TimeBarContentPanel()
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
                // Tag used to match this wrapper to the content panel element.
                return "timebarcontentpanel";
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current TimeBarContentPanel.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
