/*
 * Wraps a ribbon radio button with the same text-row and image lookups as the ribbon button. It
 * adds IsAutoSize, which reads and writes the control's IsAutoSize property through one shared
 * static descriptor.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonRadioButton.
    /// </summary>
    public class RadRibbonRadioButton : RadRadioButton, IRadRibbonRadioButton
    {
        /// <summary>
        /// One descriptor is shared by all instances; it names the property and declares it
        /// boolean.
        /// </summary>
        private static AutomationProperty isAutoSizeProperty = new AutomationProperty("IsAutoSize", typeof(bool));

        public bool IsAutoSize
        {
            get { return (bool)this.GetProperty(isAutoSizeProperty); }
            // Writes the value to the running control, not to a local field, so a later get reads
            // back whatever the control holds.
            set { this.SetProperty(isAutoSizeProperty, value); }
        }

        public string Text1
        {
            get
            {
                var textRow1 = XamlControlHelper.FindElementByName(this, "textRow1");
                if (textRow1 == null)
                {
                    return string.Empty;
                }

                return textRow1.Text;
            }
        }

        public string Text2
        {
            get
            {
                var textRow2 = XamlControlHelper.FindElementByName(this, "textRow2");
                if (textRow2 == null)
                {
                    return string.Empty;
                }

                return textRow2.Text;
            }
        }

        public Image Image
        {
            get
            {
                return this.Find.ByName<Image>("Image");
            }
        }
    }
}
