/*
 * Describes a serializable integer comparison on a tree list column for three properties: Index,
 * Level and the count of child columns. Its three quick tasks build it through the full
 * constructor, and the phrase map links sentence wording to property names. GetValueByProperty
 * reads the chosen value from the live column, so Columns.Count is counted again on each call.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Windows;
using ATT = ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    [Serializable]
    [DataContract(Name = "RadTreeListViewColumnIntegerPropertyVerification")]
    [Sentence("Column Integer",
        "{PropertyDescription}{Comparison}{Value}")]
    public class ColumnIntegerPropertyVerification : Common.RadControlIntegerPropertyVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public ColumnIntegerPropertyVerification() : base("radcolumn", typeof(RadColumn))
        {
        }

        public ColumnIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolumn", element, value, typeof(RadColumn), propertyName, propertyDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[3];
            tasks[0] = new ColumnIndexQuickTask();
            tasks[1] = new ColumnLevelQuickTask();
            tasks[2] = new SubColumnCountQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["index"] = "Index";
            DescriptionPropertyReference["level"] = "Level";
            // The "column count" phrase maps to the dotted name Columns.Count, which
            // GetValueByProperty matches as a literal case label.
            DescriptionPropertyReference["column count"] = "Columns.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence starts with the index check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "index";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadColumn>();
            switch (name)
            {
                case "Index": return c.Index;
                case "Level": return c.Level;
                case "Columns.Count": return c.Columns.Count;
                // Names outside the three cases throw InvalidOperationException.
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
