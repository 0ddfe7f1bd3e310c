/*
 * Offers a quick verification of how many columns a column sparkline draws. Initialize counts
 * ColumnList and registers it under the "radcolumnsparkline" key. GetTask builds a
 * ColumnSparklineColumnsCountVerification for "Columns.Count".
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class ColumnSparklineColumnsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "columns count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnSparklineColumnsCountVerification(this.ControlElement, this.Value, "Columns.Count");
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The integer count becomes a double, so seven columns are recorded as 7.0 and an
            // empty list as 0.0.
            double _columnsCount = (double)element.CastAs<RadColumnSparkline>().ColumnList.Count;
            this.Initialize("radcolumnsparkline", element, _columnsCount);
            return true;
        }
    }
}
