/*
 * Offers a quick task that checks a tree list column's PropertyName. Initialize captures it along
 * with the column text, and GetTask hands both to a ColumnStringPropertyVerification. Columns with
 * no usable property name are skipped.
 */
using System;
using System.Windows;
using ATT = ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnPropertyNameQuickTask : Common.RadControlPropertyQuickTask
    {
        private string text;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' property name", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnStringPropertyVerification(ControlElement, Value, "PropertyName", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var ele = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var c = ele.CastAs<RadColumn>();
            
            string value = c.PropertyName;
            
            // A null or empty name, or the literal string "null", returns false before the text is
            // read or the base Initialize runs, so no task is set up for that column.
            if (string.IsNullOrEmpty(value) || value.Equals("null"))
            {
                return false;
            }
            
            text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).Text;

            Initialize("radcolumn", ele, value);

            return true;
        }
    }
}
