using Telerik.WebAii.Controls.Xaml.Wpf;
using System;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// WPF RadColorPicker control.
    /// </summary>
	[ArtOfTest.WebAii.Core.SupportedElement("RadColorPicker", "PresentationFramework")]
    public class RadColorPicker : Control, IRadColorPicker
    {
        /// <summary>
        /// Gets or sets the selected color.
        /// </summary>
        public IColor SelectedColor
        {
            get
            {
                // The selected colour is read from the fill of the rectangle inside the left
                // button; a non-solid fill makes the cast null and the access throws.
                return (this.LeftButton.Find.ByType<Rectangle>().Fill as SolidColorBrush).Color;
            }
            set
            {
                IColor f = value;
                // The incoming IColor is copied channel by channel into the library Color type,
                // which is what the brush Color property takes.
                Color col = new Color()
                {
                    A = f.A,
                    R = f.R,
                    G = f.G,
                    B = f.B
                };

                (this.LeftButton.Find.ByType<Rectangle>().Fill as SolidColorBrush).Color = col;
            }
        }

        /// <summary>
        /// Gets the selected color value.
        /// </summary>
        public string SelectedColorValue
        {
            get
            {
                // Formatting of the RGB string is left to Helper.GetColorRGBPatternValue.
                return Helper.GetColorRGBPatternValue(this.SelectedColor);
            }
        }

        /// <summary>
        /// Gets a value indicating if the popup is open.
        /// </summary>
        public bool IsPopupOpen
        {
            get
            {
                Popup popup = this.SelectorPopup;
                // A popup that cannot be found counts as closed.
                return popup != null && popup.IsOpen;
            }
        }

        /// <summary>
        /// Gets the selector element.
        /// </summary>
        public RadColorSelector Selector
        {
            get
            {
                // The selector lives inside the popup, so it can only be located while the popup
                // is open; otherwise null is returned.
                if (this.IsPopupOpen)
                {
                    return this.SelectorPopup.Find.ByType<RadColorSelector>();
                }
                else
                {
                    return null;
                }
            }
        }

		/// <summary>
		/// Gets the left button element.
		/// </summary>
		private Button LeftButton
		{
			get
			{
				return this.Find.ByName<Button>("ButtonPart");				
			}
		}

		/// <summary>
		/// Gets the right button element.
		/// </summary>
		private ToggleButton TogglePopupButton
		{
			get
			{
				// The current strategy is saved so the null-returning search below does not change
				// later finds on this control.
				var strategy = this.Find.Strategy;

				//change the strategy to return null when the element is not found
				this.Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;

				var button = this.Find.ByName<ToggleButton>("DropDownPart");

				//revert the find strategy
				this.Find.Strategy = strategy;

				// If the search finds no "DropDownPart", fall back to "ToggleButtonElement"
				// with the restored strategy.
				if (button == null)
				{
					button = this.Find.ByName<ToggleButton>("ToggleButtonElement");
				}

				return button;
			}
		}
        
        /// <summary>
        /// Gets the popup element.
        /// </summary>
        private Popup SelectorPopup
        {
            get
            {
                return this.Find.ByType<Popup>();
            }
        }

        /// <summary>
        /// Toggles the color selector popup.
        /// </summary>
        public void TogglePopup()
        {
            this.TogglePopupButton.User.Click();
            // Waits up to 200 before refreshing so the popup's content exists when read.
            this.WaitPopupAnimation(200);
            this.Refresh();
        }

        /// <summary>
        /// Selects the item with the specified index.
        /// </summary>
        /// <param name="paletteIndex">Index of the palette.</param>
        /// <param name="itemIndex">Index of the item.</param>
        public void SelectItem(int paletteIndex, int itemIndex)
        {
            // SelectItem always toggles first, so calling it while the popup is already open
            // closes it and Selector returns null.
            this.TogglePopup();
            // Both indexes must be in range; an out-of-range index throws from the list indexer.
            this.Selector.Palettes[paletteIndex].SelectItem(itemIndex);
            this.WaitPopupAnimation(200);
            this.Refresh();
        }

        /// <summary>
        /// Waits for the popup animation.
        /// </summary>
        /// <param name="checkDuration">The duration.</param>
        public void WaitPopupAnimation(int checkDuration)
        {
            this.SelectorPopup.Wait.ForExists(checkDuration);
            this.Refresh();
        }
    }
}
