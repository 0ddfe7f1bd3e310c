using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonBar's QuickAccessToolBar.
    /// <remarks>Identifier is system-generated.</remarks>
    /// </summary>
    public class QuickAccessToolBar : RadToolBar, IQuickAccessToolBar
    {
        /// <summary>
        /// Constructs a QuickAccessToolBar wrapper by passing its reference
        /// </summary>
        public QuickAccessToolBar()
        { }

        /// <summary>
        /// Gets the DropDownButton of QuickAccessToolBar's OverflowPopup
        /// </summary>
        public IRadRibbonDropDownButton DropDownButtonElement
        {
            get
            {
                // The drop-down button is found as the sibling that follows OverflowPopup, so null
                // is returned when there is no overflow popup.
                FrameworkElement overflowPopup = OverflowPopup;
                if (overflowPopup != null)
                {
                    return overflowPopup.NextSibling<RadRibbonDropDownButton>();
                }

                return null;
            }
        }
    }
}
