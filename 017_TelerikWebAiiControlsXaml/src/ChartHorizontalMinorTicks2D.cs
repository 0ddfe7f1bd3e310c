using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the visual part responsible for rendering the Horizontal Minor Ticks of the ChartYAxis class.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartHorizontalMinorTicks2D", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartHorizontalMinorTicks2D.png", "ChartHorizontalMinorTicks2D Telerik.WebAii.Controls.Xaml.ChartHorizontalMinorTicks2D")]
    [ControlTestedCommands(TestedCommands.VerifyExists, TestedCommands.VerifyNotExists)]
    public class ChartHorizontalMinorTicks2D : ContentControl
    {
        /// <summary>
        /// Represents the visual part responsible for rendering the Horizontal Minor Ticks of the ChartYAxis class.
        /// </summary>
        public ChartHorizontalMinorTicks2D()
            : base()
        { }

        /// <summary>
        /// The horizontal minor ticks part is exposed only for exist and not-exist checks. The axis
        /// finds it by the name PART_MinorTickPoints.
        /// </summary>
        public override string XamlTag
        {
            get { return "horizontalminorticks2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
