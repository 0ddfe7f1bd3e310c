/*
 * Drives a pane header's pin, unpin, close and command toggle buttons, each found by name in the
 * header's visual tree on every access. Close and TogglePin read a button's computed visibility
 * before clicking it. They throw InvalidOperationException when no suitable button is visible, so
 * a caller learns that the pane does not allow that action.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{   
    public class PaneHeader : ContentControl, IPaneHeader 
    {
        public Visibility PinButtonVisibility
        {
            get
            {
                return PinButton.ComputedVisibility;
            }
        }

        public Visibility UNPinButtonVisibility
        {
            get
            {
                return UnPinButton.ComputedVisibility;                
            }
        }

        public Visibility CloseButtonVisibility
        {
            get
            {
                return CloseButton.ComputedVisibility;
            }
        }

        public string Title
        {
            get
            {
                ContentControl titleElement = Find.ByName<ContentControl>("TitleElement");

                // A header without a title element yields an empty string, not null.
                return (null == titleElement) ? string.Empty : titleElement.Text;
            }
        }

        public bool IsCommandButtonChecked
        {
            get
            {
                return (bool)HeaderCommandsButton.IsChecked;
            }
        }

        internal RadToggleButton HeaderCommandsButton
        {
            get
            {
                return this.Find.ByName<RadToggleButton>("HeaderDropDownMenu");
            }
        }

        FrameworkElement PinButton
        {
            get
            {
                return this.Find.ByName("HeaderPinButton");
            }
        }

        FrameworkElement UnPinButton
        {
            get
            {
                return this.Find.ByName("HeaderUnPinButton");
            }
        }

        FrameworkElement CloseButton
        {
            get
            {
                return this.Find.ByName("HeaderCloseButton");
            }
        }

        public void Close()
        {
            if(CloseButtonVisibility == Visibility.Visible)
            {
                CloseButton.User.Click();
            }
            else
            {
                throw new InvalidOperationException("User cannot close the pane!");
            }
        }

        /// <summary>
        /// The pin button is checked first, so it is clicked whenever it is visible even if the
        /// unpin button is visible too; otherwise the unpin button is tried, and the call throws
        /// only when neither shows.
        /// </summary>
        public void TogglePin()
        {
            if (PinButtonVisibility == Visibility.Visible)
            {
                PinButton.User.Click();
            }
            else if (UNPinButtonVisibility == Visibility.Visible)
            {
                UnPinButton.User.Click();
            }
            else
            {
                 throw new InvalidOperationException("User cannot pin the pane!");
            }    
        }

        /// <summary>
        /// Clicks the command toggle with no visibility check, unlike Close and TogglePin.
        /// </summary>
        public void ToggleCommandButton()
        {
            HeaderCommandsButton.User.Click();
        }
    }
}
