/*
 * Builds a quick task that checks a sparkline column's height. Initialize reads ColumnHeight from
 * the selected element and passes it, with the element and the tag "column", to the inherited
 * Initialize. GetTask wraps ControlElement and Value in a SparklineColumnDimensionsVerification
 * that is told to read "Height".
 */
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class SparklineColumnHeightQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline column height"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // PropertyDescription is passed through so the verification uses the same wording as
            // this quick task; "Height" picks the dimension.
            return new SparklineColumnDimensionsVerification( this.ControlElement, this.Value, "Height", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineColumnElement = (FrameworkElement)currentElement;
            // The value stays a double, whereas the color task passes a string.
            double element = sparklineColumnElement.CastAs<RadSparklineColumn>().ColumnHeight;
            this.Initialize("column", sparklineColumnElement, element);
            return true;
        }
    }
}
