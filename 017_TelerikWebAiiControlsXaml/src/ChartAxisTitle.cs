/*
 * Exposes a chart axis title to test automation and records the title's text colour when the
 * element is bound. AssignReference reads the foreground brush of the TextBlock that Find.ByType
 * returns inside the title and stores its colour. AxisTitleColor returns that stored value, and
 * SelectedAxisTitleColorValue passes it through Helper for comparison as a string.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;



namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the ChartAxisTitle.
    /// </summary>
    [ControlDomainMetaData("Common", "ChartAxisTitle", "/Library/Microsoft/Presentation/SilverlightControls/common/axis/ChartAxisTitle.png", "ChartAxisTitle Telerik.WebAii.Controls.Xaml.ChartAxisTitle")]
    [ControlTestedCommands(
        TestedCommands.VerifyProperty)]
    public class ChartAxisTitle : ContentControl
    {
        public ChartAxisTitle()
            : base()
        { }
        /// <summary>
        /// Assigned only in AssignReference, and only while the title is visible. A hidden title
        /// leaves the field at its default value, and later colour changes are not seen until the
        /// element is bound again.
        /// </summary>
        private Color axisTitleColor;
        /// <summary>
        /// Gets the AxisTitleColor value.
        /// </summary>
        [ControlPublicMember("Gets the AxisTitleColor value.")]
         [RangeMetaData(MinValue, MaxValue,
                        Description = "Represents the AxisTitleColor value of the ChartAxisTitle.", 
                        PerCommand = true)]
        public Color AxisTitleColor
        {
            get
            {
                return axisTitleColor;
            }
        }

        /// <summary>
        /// Returns the selected AxisTitleColorValue in RBG format.
        /// </summary>
        public string SelectedAxisTitleColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.AxisTitleColor);
            }
        }

        public override string XamlTag
        {
            get { return "axistitle"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // If the control is Visible
            if (Visibility == Visibility.Visible)
            {
                // The as-cast gives null when the foreground is not a SolidColorBrush, and the
                // null-conditional then skips reading Color.
                axisTitleColor = ((this.Find.ByType<TextBlock>().Foreground) as SolidColorBrush)?.Color;
            }
        }
    }
}
