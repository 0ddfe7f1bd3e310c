/*
 * Offers a quick task that checks how many child columns a tree list column has. Initialize
 * captures Columns.Count and the column text, and GetTask builds a
 * ColumnIntegerPropertyVerification on "Columns.Count", a name that verification's
 * GetValueByProperty handles.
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
    public class SubColumnCountQuickTask : Common.RadControlPropertyQuickTask
    {
        private string text;
        protected override string PropertyDescription
        {
            // The description ends in "sub column count", while ColumnIntegerPropertyVerification
            // registers the phrase "column count" for Columns.Count. For example, a column with
            // the text Price gives 'Price' sub column count.
            get { return string.Format("'{0}' sub column count", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIntegerPropertyVerification(ControlElement, Value, "Columns.Count", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var ele = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var c = ele.CastAs<RadColumn>();
            int value = c.Columns.Count;
            this.text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).Text;

            Initialize("radcolumn", ele, value);

            return true;
        }
    }
}
