/*
 * Captures the label text of a stacked line series for verification. Initialize reads LabelText
 * through As and passes it with the "stackedline" key to the inherited Initialize overload.
 * GetTask builds a label text verification from the inherited ControlElement and Value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml.Charting;
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using System.Windows.Forms;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class StackedLineSeriesLabelTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "stacked line series label text";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new StackedLineSeriesLabelTextVerification(this.ControlElement, this.Value, "LabelText");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement radControl = (FrameworkElement)currentElement;
            string labelText = radControl.As<ChartSeriesStackedLine>().LabelText;
            // This method does not check the text itself, so an empty label is passed on unchanged
            // and true is still returned.
            Initialize("stackedline", radControl, labelText);
            return true;
        }
    }
}
