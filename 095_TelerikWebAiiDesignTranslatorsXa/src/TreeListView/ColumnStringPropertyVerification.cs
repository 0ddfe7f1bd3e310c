/*
 * Describes a serializable string comparison on a tree list column for its Text and PropertyName.
 * ColumnTextQuickTask and ColumnPropertyNameQuickTask build it through the full constructor, and
 * the phrase map pairs "text" and "property name" with those properties. GetValueByProperty reads
 * the current value from the live column for comparison.
 */
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using System;
using ATT = ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    [Serializable]
    [DataContract(Name = "RadTreeListViewColumnStringPropertyVerification")]
    [Sentence("Column Text",
        "{PropertyDescription}{Comparison}{Value}")]
    public class ColumnStringPropertyVerification : Common.RadControlStringPropertyVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public ColumnStringPropertyVerification()
            : base("radcolumn", typeof(RadColumn))
        {
        }

        public ColumnStringPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolumn", element, value, typeof(RadColumn), propertyName, propertyDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[2];
            tasks[0] = new ColumnTextQuickTask();
            tasks[1] = new ColumnPropertyNameQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["text"] = "Text";
            // "property name" is the ending of ColumnPropertyNameQuickTask's description, while
            // "text" is the whole of ColumnTextQuickTask's description.
            DescriptionPropertyReference["property name"] = "PropertyName";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // New sentences start on the text check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadColumn>();
            switch (name)
            {
                // Text is read through the FrameworkElement cast and PropertyName straight from
                // RadColumn. Any other name throws InvalidOperationException.
                case "Text": return ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).Text;
                case "PropertyName": return c.PropertyName;
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
