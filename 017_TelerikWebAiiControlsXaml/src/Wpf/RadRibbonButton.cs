using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Control wrapper for RadRibbonButton.
    /// </summary>
    public class RadRibbonButton : RadButton, IRadRibbonButton
    {
        /// <summary>
        /// Constructs a RadRibbonButton wrapper by passing its reference
        /// </summary>
        public RadRibbonButton()
        { }

        /// <summary>
        /// Gets the text on the first row of RadRibbonButton
        /// </summary>
        public string Text1
        {
            get
            {
                // Reads the text through the shared ribbon helper, using the template name of the
                // first row.
                return Telerik.WebAii.Controls.Xaml.RibbonBar.RibbonBarControlHelper.GetRibbonButtonText(this, "textRow1");
            }
        }

        /// <summary>
        /// Gets the text on the second row of RadRibbonButton
        /// </summary>
        public string Text2
        {
            get
            {
                // Same as Text1, for the second row.
                return Telerik.WebAii.Controls.Xaml.RibbonBar.RibbonBarControlHelper.GetRibbonButtonText(this, "textRow2");
            }
        }

        /// <summary>
        /// Gets the TextBlock of the first row wrapped in 'RadRibbonButton'
        /// </summary>
        [System.Obsolete("The property is deprecated. Please use Text1 instead.")]
        public TextBlock TextBlock1
        {
            get
            {
                // Returns null or throws according to Find.ByName if the template has no element
                // with this name.
                return Find.ByName<TextBlock>("textRow1");
            }
        }

        /// <summary>
        /// Gets the TextBlock of the second row wrapped in 'RadRibbonButton'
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
        /// Gets the Image of RadRibbonButton
        /// </summary>
        public Image Image
        {
            get
            {
                return Find.ByName<Image>("Image");
            }
        }
    }
}
