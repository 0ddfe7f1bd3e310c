/*
 * Wraps a ribbon split button. Three boolean properties are read through static descriptors shared
 * by all instances. SplitText is read-only, while IsAutoSize and IsTextInMiddleButton can also be
 * set on the running control. Image and the two text rows are found by name on each read.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.RibbonBar
{
    /// <summary>
    /// Represents a control of type RadRibbonSplitButton.
    /// </summary>
    public class RadRibbonSplitButton : RadSplitButton, IRadRibbonSplitButton
    {
        /// <summary>
        /// Declared as bool, so each getter unboxes the returned value to a boolean.
        /// </summary>
        private static AutomationProperty splitTextProperty = new AutomationProperty("SplitText", typeof(bool));
        private static AutomationProperty isAutoSizeProperty = new AutomationProperty("IsAutoSize", typeof(bool));
        private static AutomationProperty isTextInMiddleButtonProperty = new AutomationProperty("IsTextInMiddleButton", typeof(bool));

        public bool SplitText
        {
            // There is no setter, so this value can only be read from the control.
            get { return (bool)this.GetProperty(splitTextProperty); }
        }

        public bool IsAutoSize
        {
            get { return (bool)this.GetProperty(isAutoSizeProperty); }
            set { this.SetProperty(isAutoSizeProperty, value); }
        }

        public bool IsTextInMiddleButton
        {
            get { return (bool)this.GetProperty(isTextInMiddleButtonProperty); }
            set { this.SetProperty(isTextInMiddleButtonProperty, value); }
        }

        public Image Image
        {
            get
            {
                return this.Find.ByName<Image>("Image");
            }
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
                    // A missing row reads as an empty string, so a button whose textRow2 is not
                    // found reports Text2 as "" while Text1 still holds its text.
                    return string.Empty;
                }

                return textRow2.Text;
            }
        }
    }
}
