/*
 * Builds a quick task that checks the color of a single sparkline column. Initialize reads
 * SparklineColumnColorValue from the selected element as a string and passes it to the inherited
 * Initialize under the tag "column". GetTask wraps ControlElement and Value in a
 * SparklineColumnColorVerification.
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
    public class SparklineColumnColorQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "sparkline column color"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The last argument names the property the verification reads. Unlike the dimension
            // verifications, this constructor takes no description.
            return new SparklineColumnColorVerification ( this.ControlElement, this.Value, "SparklineColumnColorValue");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sparklineColumnElement = (FrameworkElement)currentElement;
            string element = sparklineColumnElement.CastAs<RadSparklineColumn>().SparklineColumnColorValue;
            this.Initialize("column", sparklineColumnElement, element);
            // Returns true for every element; a wrong element type fails with an exception at the
            // casts above.
            return true;
        }
    }
}
