/*
 * Offers a quick task that checks a tree list column's rendered width. Initialize captures the
 * column's ActualWidth and its text, and GetTask builds a ColumnDoublePropertyVerification on
 * "ActualWidth" whose description ends with "actual width", the phrase registered in that
 * verification.
 */
using System.Windows;
using ATT = ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnActualWidthQuickTask : Common.RadControlPropertyQuickTask
    {
        private string text;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' actual width", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnDoublePropertyVerification(ControlElement, Value, "ActualWidth", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var ele = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var c = ele.CastAs<RadColumn>();
            // The width read when the task is offered becomes the expected value, so a column
            // measuring 120.5 records a check against 120.5.
            double value = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).ActualWidth;
            this.text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).Text;

            Initialize("radcolumn", ele, value);

            return true;
        }
    }
}
