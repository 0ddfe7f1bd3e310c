/*
 * Offers a quick task that checks a tree list column's text. Initialize takes the column's Text as
 * the expected value, and GetTask builds a ColumnStringPropertyVerification on "Text" with the
 * fixed description "text", which is also the key and default phrase that verification registers.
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
    public class ColumnTextQuickTask : Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var ele = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Unlike the property-name task, this task does not filter an empty or null text; it
            // records the value as it is.
            string value = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)ele.CastAs<RadColumn>()).Text;

            Initialize("radcolumn", ele, value);

            return true;
        }
    }
}
