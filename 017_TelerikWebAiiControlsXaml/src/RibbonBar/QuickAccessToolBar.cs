/*
 * Extends the toolbar wrapper for a ribbon's quick access toolbar by exposing its drop-down
 * button. The button is found as the next sibling of the toolbar's overflow popup, not searched
 * for by name. Both properties run the same lookup on every read and return null when there is no
 * overflow popup.
 */
using System;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type QuickAccessToolBar.
    /// </summary>
    public class QuickAccessToolBar : RadToolBar, IQuickAccessToolBar
    {
        [Obsolete("The property is deprecated. Please us DropDownButtonElement instead.")]
        public RadRibbonDropDownButton DropDownButton
        {
            get
            {
                // Read once into a local, so the null check and the sibling search use the same
                // element.
                var overflowPopup = OverflowPopup;
                if (overflowPopup != null)
                {
                    return overflowPopup.NextSibling<RadRibbonDropDownButton>();
                }
                return null;
            }
        }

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
