/*
 * Wraps a 3D chart label element as a content control that test automation recognises by the fixed
 * XAML tag label3d. It adds no properties of its own.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;



namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the Chart3DLabels class.
    /// </summary>
    [ControlDomainMetaData("3D Chart", "Chart3DLabels", "/Library/Microsoft/Presentation/SilverlightControls/3dchart/Chart3DLabels.png", "Chart3DLabels Telerik.WebAii.Controls.Xaml.Chart3DLabels")]
    [ControlTestedCommands(
        TestedCommands.VerifyProperty)]
    public class Chart3DLabels : ContentControl
    {
        public Chart3DLabels()
            : base()
        { }

        public override string XamlTag
        {
            // This tag is the only thing that sets this wrapper apart from a plain ContentControl.
            get { return "label3d"; }
        }

        /// <summary>
        /// Adds nothing after the base call, so binding behaves exactly as it does for
        /// ContentControl.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
