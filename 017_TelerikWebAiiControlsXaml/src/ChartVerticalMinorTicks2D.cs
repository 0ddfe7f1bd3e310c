using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the visual part responsible for rendering the Vertical Minor Ticks of the ChartXAxis class.
    /// </summary>
    [ControlDomainMetaData("Cartesian Chart", "ChartVerticalMinorTicks2D", "/Library/Microsoft/Presentation/SilverlightControls/cartesian chart/axes/ChartVerticalMinorTicks2D.png", "ChartVerticalMinorTicks2D Telerik.WebAii.Controls.Xaml.ChartVerticalMinorTicks2D")]
    [ControlTestedCommands(TestedCommands.VerifyExists, TestedCommands.VerifyNotExists)]
    public class ChartVerticalMinorTicks2D : ContentControl
    {
        /// <summary>
        /// Represents the visual part responsible for rendering the Vertical Minor Ticks of the ChartXAxis class.
        /// </summary>
        public ChartVerticalMinorTicks2D()
            : base()
        { }

        /// <summary>
        /// The vertical minor ticks part is exposed only for exist and not-exist checks. The axis
        /// finds it by the name PART_MinorTickPoints.
        /// </summary>
        public override string XamlTag
        {
            get { return "verticalminorticks2d"; }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
