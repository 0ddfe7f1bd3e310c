/*
 * Quick task for the text of a chart legend item. Initialize reads the item's Text and stores it
 * under "chartlegenditem". GetTask then builds a verification of the "Text" property from that
 * value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class LegendItemTextQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "legend item text"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return (new LegendItemTextVerification(ControlElement, Value, "Text"));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            // Casting back to FrameworkElement makes the read use the Text member declared on that
            // type.
            string value = ((FrameworkElement)targetElement.CastAs<ChartLegendItem>()).Text;
            Initialize("chartlegenditem", targetElement, value);
            return true;
        }
        #endregion
    }
}
