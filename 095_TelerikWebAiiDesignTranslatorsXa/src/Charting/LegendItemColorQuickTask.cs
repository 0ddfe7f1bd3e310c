/*
 * Quick task for the color of a chart legend item. Initialize reads SelectedColorValue from the
 * element viewed as ChartLegendItem and stores it under "chartlegenditem". GetTask asks the
 * verification to compare that same property.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class LegendItemColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "legend item color"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return (new LegendItemColorVerification(ControlElement, Value, "SelectedColorValue"));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            // The value is captured once, when Initialize runs, and is not read again here.
            string value = targetElement.CastAs<ChartLegendItem>().SelectedColorValue;
            Initialize("chartlegenditem", targetElement, value);
            return true;
        }

        #endregion
    }
}
