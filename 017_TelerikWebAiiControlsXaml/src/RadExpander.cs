using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class to access the Telerik RadExpander control: a header button that shows or hides the
    /// content.
    /// </summary>
    public class RadExpander : ContentControl, IRadExpander
    {
        private static AutomationProperty isExpandedProperty = new AutomationProperty("IsExpanded", typeof(bool));
        private static AutomationProperty horizontalHeaderAlignmentProperty = new AutomationProperty("HorizontalHeaderAlignment", typeof(HorizontalAlignment));
        private static AutomationProperty verticalHeaderAlignmentProperty = new AutomationProperty("VerticalHeaderAlignment", typeof(VerticalAlignment));
        private static AutomationProperty clickModeProperty = new AutomationProperty("ClickMode", typeof(ClickMode));
        private static AutomationProperty expandDirectionProperty = new AutomationProperty("ExpandDirection", typeof(ExpandDirection));

        public RadExpander()
        {
        }

        public bool IsExpanded
        {
            get { return (bool)this.GetProperty(isExpandedProperty); }
        }

        /// <summary>
        /// Gets the text of the header's caption.
        /// </summary>
        public string HeaderText
        {
            get { return this.Find.ByName<TextBlock>(ExpanderElementNames.CaptionTextBlockName).Text; }
        }

        public HorizontalAlignment HorizontalHeaderAlignment
        {
            get { return (HorizontalAlignment)this.GetProperty(horizontalHeaderAlignmentProperty); }
        }

        public VerticalAlignment VerticalHeaderAlignment
        {
            get { return (VerticalAlignment)this.GetProperty(verticalHeaderAlignmentProperty); }
        }

        public ClickMode ClickMode
        {
            get { return (ClickMode)this.GetProperty(clickModeProperty); }
        }

        public ExpandDirection ExpandDirection
        {
            get { return (ExpandDirection)this.GetProperty(expandDirectionProperty); }
        }

        /// <summary>
        /// Clicks the header button as a user would, so the expander opens or closes itself.
        /// </summary>
        public void Toggle()
        {
            this.Find.ByName(ExpanderElementNames.ToggleButtonName).User.Click();
        }
    }
}
