/*
 * Exposes a ribbon split button to automation, building on RadSplitButton. Its three flags are
 * read and written through static AutomationProperty descriptors shared by all instances, and the
 * values are cast to bool. The image and the two text rows are found by element name inside the
 * button. A missing text row gives an empty string rather than null.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf.RibbonBar
{
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// Find a RadRibbonSplitButton telerik control.
    /// </summary>
    public class RadRibbonSplitButton : RadSplitButton, IRadRibbonSplitButton
    {
        /// <summary>
        /// Each descriptor pairs a property name with the bool type. The getters unbox the result
        /// of GetProperty directly, so the stored value must be a bool.
        /// </summary>
        private static AutomationProperty splitTextProperty = new AutomationProperty("SplitText", typeof(bool));
        private static AutomationProperty isAutoSizeProperty = new AutomationProperty("IsAutoSize", typeof(bool));
        private static AutomationProperty isTextInMiddleButtonProperty = new AutomationProperty("IsTextInMiddleButton", typeof(bool));

        public RadRibbonSplitButton()
        {
        }

        #region Public Properties

        public bool SplitText
        {
            get { return (bool)GetProperty(splitTextProperty); }
        }

        public bool IsAutoSize
        {
            get { return (bool)GetProperty(isAutoSizeProperty); }
            set { SetProperty(isAutoSizeProperty, value); }
        }

        public bool IsTextInMiddleButton
        {
            get { return (bool)GetProperty(isTextInMiddleButtonProperty); }
            set { SetProperty(isTextInMiddleButtonProperty, value); }
        }

        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Image Image
        {
            get { return Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.Image>("Image"); }
        }

        public string Text1
        {
            get
            {
                // Searches this element's tree for "textRow1"; Text2 does the same with
                // "textRow2".
                FrameworkElement textRow = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "textRow1");
                return textRow == null ? string.Empty : textRow.Text;
            }
        }

        public string Text2
        {
            get
            {
                FrameworkElement textRow = ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.FindElementByName(this, "textRow2");
                return textRow == null ? string.Empty : textRow.Text;
            }
        }

        #endregion
    }
}
