/*
 * Offers a quick task that checks a tree list column's Level. Initialize captures the level and
 * the column text, and GetTask wraps them in a ColumnIntegerPropertyVerification on "Level",
 * described as the quoted text followed by "level".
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
    public class ColumnLevelQuickTask : Common.RadControlPropertyQuickTask
    {
        private string text;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' level", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIntegerPropertyVerification(ControlElement, Value, "Level", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var ele = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var c = ele.CastAs<RadColumn>();
            // The level read now becomes the expected value. For example, a column that reports 1
            // records a check of Level against 1.
            int value = c.Level;
            this.text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).Text;

            Initialize("radcolumn", ele, value);

            return true;
        }
    }
}
