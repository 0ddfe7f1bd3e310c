/*
 * Quick tasks for a chart legend's header text and item count. Each Initialize reads the live
 * value from the element viewed as ChartLegend and stores it under the key "chartlegend". GetTask
 * pairs that value with the property name the verification compares.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class LegendHeaderTextQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "chart legend header text"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // "HeaderText" matches the member read in Initialize, so the verification checks the
            // same property.
            return (new LegendHeaderTextVerification(ControlElement, Value, "HeaderText"));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            string value = targetElement.CastAs<ChartLegend>().HeaderText;
            Initialize("chartlegend", targetElement, value);
            return true;
        }
        #endregion
    }

    public class LegendItemsCountQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get { return "chart legend items count"; }
        }
        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // The property name is the dotted path "Items.Count", unlike the single member names
            // used elsewhere.
            return (new LegendItemsCountVerification(ControlElement, Value, "Items.Count"));
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;
            // Count is read once at this point; a legend with no items yields 0, and that 0
            // becomes the expected value.
            int value = targetElement.CastAs<ChartLegend>().Items.Count;
            Initialize("chartlegend", targetElement, value);
            return true;
        }
        #endregion
    }
}
