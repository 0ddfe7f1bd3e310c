using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    #region IRadColorPicker

    // left out: repeat of IRadColorPicker.cs, the interface that the WPF wrapper (part 025) implements as well;
    // this copy adds members of Silverlight types, which the WPF wrapper cannot give
#if false
    /// <summary>
    /// Represents the RadColorPicker control.
    /// </summary>
    public interface IRadColorPicker : IControl
    {
        /// <summary>
        /// Gets or sets the actual SelectedColor of the RadColorPicker displayed as left part of the RadControl.
        /// </summary>
        IColor SelectedColor { get; set; }

        /// <summary>
        /// Gets or sets the actual SelectColor of the RadColorPicker displayed as left part of the RadControl.
        /// </summary>
        string SelectedColorValue { get; }

        /// <summary>
        /// Gets whether the popup is open.
        /// </summary>
        bool IsPopupOpen { get; }

        /// <summary>
        /// Gets the RadColorSelector. Returns null if popup is not open.
        /// </summary>
        RadColorSelector Selector { get; }

        /// <summary>
        /// Toggles the popup (if it is opened, to be closed and vice versa).
        /// </summary>
        void TogglePopup();

        /// <summary>
        /// Selects a color from the palette with the specified paletteIndex and itemIndex. This methods wraps TogglePopup() and waiting for the popup.
        /// </summary>
        /// <param name="paletteIndex"></param>
        /// <param name="itemIndex"></param>
        void SelectItem(int paletteIndex, int itemIndex);
		void WaitPopupAnimation(int checkDuration);
    }
#endif
    #endregion

    /// <summary>
    /// Represents the RadColorPicker control.
    /// </summary>
    public class RadColorPicker : Control, IRadColorPicker
	{
        #region Public Properties and Indexers

        /// <summary>
        /// Gets or sets the actual SelectedColor of the RadColorPicker displayed as left part of the RadControl.
        /// </summary>
        public IColor SelectedColor
        {
            get
            {
                // The getter reads the fill of the rectangle inside the "ButtonPart" button.
                return ((this.LeftButton.Find.ByType<Rectangle>().Fill) as SolidColorBrush).Color;
            }
            set
            {
                IColor color = value;
                // Copies all four channels, alpha included, into a new Color before assigning it
                // to the same brush.
                Color selectedColor = new Color()
                {
                    A = color.A,
                    R = color.R,
                    G = color.G,
                    B = color.B
                };

                ((this.LeftButton.Find.ByType<Rectangle>().Fill) as SolidColorBrush).Color = selectedColor;
            }
        }

        /// <summary>
        /// Gets or sets the actual SelectColor of the RadColorPicker displayed as left part of the RadControl.
        /// </summary>
        public string SelectedColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.SelectedColor); }
        }

        /// <summary>
        /// Gets whether the popup is open.
        /// </summary>
        public bool IsPopupOpen
        {
            get
            {
                var popup = this.SelectorPopup;
                // A missing popup counts as closed instead of throwing.
                return popup != null && popup.IsOpen;
            }
        }

        /// <summary>
        /// Gets the RadColorSelector. Returns null if popup is not open.
        /// </summary>
        public RadColorSelector Selector
        {
            get
            {
                // Returns null while the popup is closed, so callers must open it first.
                return IsPopupOpen ? SelectorPopup.Find.ByType<RadColorSelector>() : null;
            }
        }

        #endregion

        #region Properties

        private Button LeftButton
        {
            get
            {
                return this.Find.ByName<Button>("ButtonPart");
            }
        }

        private ToggleButton TogglePopupButton
        {
            get
            {
                FindStrategy currentStrategy = this.Find.Strategy;
                // Searches for "DropDownPart" returning null when it is missing, then restores
                // the caller's strategy so later searches are unaffected.
                this.Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;
				ToggleButton button = this.Find.ByName<ToggleButton>("DropDownPart");
                this.Find.Strategy = currentStrategy;

                if (button == null)
                {
                    // Falls back to the "ToggleButtonElement" name when "DropDownPart" is not
                    // found.
                    button = this.Find.ByName<ToggleButton>("ToggleButtonElement");
                }

                return button;
            }
        }

        private Popup SelectorPopup
        {
            get
            {
                return this.Find.ByType<Popup>();
            }
        }

        #endregion

        /// <summary>
        /// Toggles the popup (if it is opened, to be closed and vice versa).
        /// </summary>
        public void TogglePopup()
        {
            TogglePopupButton.User.Click();

            // Waits 200 ms with no motion, then refreshes, so the popup state is read after the
            // animation has finished.
            WaitPopupAnimation(200);
        }

        /// <summary>
        /// Selects a color from the palette with the specified paletteIndex and itemIndex. This methods wraps TogglePopup() and waiting for the popup.
        /// </summary>
        /// <param name="paletteIndex"></param>
        /// <param name="itemIndex"></param>
        public void SelectItem(int paletteIndex, int itemIndex)
        {
            // Assumes the popup starts closed. If it is already open, this toggle closes it,
            // Selector returns null and the next line throws.
            TogglePopup();

            this.Selector.Palettes[paletteIndex].SelectItem(itemIndex);

            // Waits for the popup to settle after the click before returning.
            WaitPopupAnimation(200);
        }

        /// <summary>
        /// Waits for the popup to stop moving for checkDuration ms, then refreshes the element
        /// tree. This needs the popup element to exist.
        /// </summary>
        public void WaitPopupAnimation(int checkDuration)
        {
            this.SelectorPopup.Wait.ForNoMotion(checkDuration);
            this.Refresh();
        }
    }
}
