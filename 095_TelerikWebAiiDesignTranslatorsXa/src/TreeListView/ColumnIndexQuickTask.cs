/*
 * Offers a quick task that checks a tree list column's Index. Initialize captures the index and
 * the column text, and GetTask turns them into a ColumnIntegerPropertyVerification on "Index",
 * described as the quoted text followed by "index".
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
    public class ColumnIndexQuickTask : Common.RadControlPropertyQuickTask
    {
        private string text;
        protected override string PropertyDescription
        {
            // For a column whose text is Name this yields 'Name' index. The text is null until
            // Initialize has run.
            get { return string.Format("'{0}' index", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIntegerPropertyVerification(ControlElement, Value, "Index", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var ele = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var c = ele.CastAs<RadColumn>();
            int value = c.Index;
            this.text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).Text;

            Initialize("radcolumn", ele, value);

            return true;
        }
    }
}
