/*
 * Builds a quick task that checks a sparkline column's width. Initialize reads ColumnWidth from
 * the selected element and hands it, with the element and the tag "column", to the inherited
 * Initialize. GetTask builds the same SparklineColumnDimensionsVerification type that the height
 * task uses, here keyed on "Width".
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
    public class SparklineColumnWidthQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline column width"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Only the "Width" key and the description differ from the height task.
            return new SparklineColumnDimensionsVerification(this.ControlElement, this.Value, "Width", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineColumnElement = (FrameworkElement)currentElement;
            // ColumnWidth is read through the CastAs view of the element, not through
            // FrameworkElement.Width.
            double element = sparklineColumnElement.CastAs<RadSparklineColumn>().ColumnWidth;
            this.Initialize("column", sparklineColumnElement, element);
            return true;
        }
    }
}
