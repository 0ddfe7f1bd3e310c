using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonSplitButton.
    /// </summary>    
    public class RadRibbonSplitButton : RadSplitButton, IRadRibbonSplitButton
    {
        /// <summary>
        /// All three values are registered as bool, so the getters cast to bool and throw if the
        /// value is missing.
        /// </summary>
        private static readonly AutomationProperty splitTextProperty = new AutomationProperty("SplitText", typeof(bool));
        private static readonly AutomationProperty isAutoSizeProperty = new AutomationProperty("IsAutoSize", typeof(bool));
        private static readonly AutomationProperty isTextInMiddleButtonProperty = new AutomationProperty("IsTextInMiddleButton", typeof(bool));

        /// <summary>
        /// Constructs a RadRibbonSplitButton wrapper by passing its reference
        /// </summary>
        public RadRibbonSplitButton() { }

        /// <summary>
        /// Gets the Image of RadRibbonSplitButton
        /// </summary>
        public Image Image
        {
            get
            {
                return Find.ByName<Image>("Image");
            }
        }

        /// <summary>
        /// Gets the text of the first row on RadRibbonSplitButton in middle
        /// </summary>
        public string Text1
        {
            get
            {
                // Text read for the middle part of the split button, first row.
                return Telerik.WebAii.Controls.Xaml.RibbonBar.RibbonBarControlHelper.GetRibbonButtonText(this, "textRow1");
            }
        }

        /// <summary>
        /// Gets the text of the second row on RadRibbonSplitButton in middle
        /// </summary>
        public string Text2
        {
            get
            {
                // Text read for the middle part of the split button, second row.
                return Telerik.WebAii.Controls.Xaml.RibbonBar.RibbonBarControlHelper.GetRibbonButtonText(this, "textRow2");
            }
        }

        /// <summary>
        /// Gets the TextBlock of the first row wrapped in 'RadRibbonSplitButton'
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use Text1 instead.")]
        public TextBlock TextBlock1
        {
            get
            {
                return Find.ByName<TextBlock>("textRow1");
            }
        }

        /// <summary>
        /// Gets the TextBlock of the second row wrapped in 'RadRibbonSplitButton'
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use Text2 instead.")]
        public TextBlock TextBlock2
        {
            get
            {
                return Find.ByName<TextBlock>("textRow2");
            }
        }

        /// <summary>
        /// Gets whether RadRibbonSplitButton is split text
        /// </summary>
        public bool SplitText
        {
            // Read-only here, unlike IsAutoSize and IsTextInMiddleButton, which can also be set.
            get { return (bool)GetProperty(splitTextProperty); }
        }

        /// <summary>
        /// Gets whether RadRibbonSplitButton is auto sized
        /// </summary>
        public bool IsAutoSize
        {
            // Setting this writes through automation to the running control.
            get { return (bool)GetProperty(isAutoSizeProperty); }
            set { SetProperty(isAutoSizeProperty, value); }
        }

        /// <summary>
        /// Gets whether RadRibbonSplitButton's text is in middle
        /// </summary>
        public bool IsTextInMiddleButton
        {
            // Casts the automation value to bool, so a missing value throws.
            get { return (bool)GetProperty(isTextInMiddleButtonProperty); }
            set { SetProperty(isTextInMiddleButtonProperty, value); }
        }
    }
}
