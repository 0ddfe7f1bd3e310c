/*
 * WPF counterpart of the quick access toolbar wrapper. It exposes only the interface-typed
 * drop-down button, found as the next sibling of the overflow popup, and returns null when there
 * is no popup.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf.RibbonBar
{
    /// <summary>
    /// Represents a control of type QuickAccessToolBar.
    /// </summary>
    public class QuickAccessToolBar : RadToolBar, IQuickAccessToolBar
    {
        public IRadRibbonDropDownButton DropDownButtonElement
        {
            get 
            { 
                var overflowPopup = OverflowPopup;
                if (overflowPopup != null)
                {
                    return overflowPopup.NextSibling<RadRibbonDropDownButton>();
                }
                return null;
            }
        }
    }
}
