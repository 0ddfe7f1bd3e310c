/*
 * Describes a serializable numeric comparison on a tree list column, written as one sentence of
 * property, comparison and value. Only ActualWidth is wired up. The single quick task it lists
 * creates it for that property, the phrase map pairs "actual width" with it, and
 * GetValueByProperty reads it from the live column.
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
    [DataContract(Name = "RadTreeListViewColumnDoublePropertyVerification")]
    [Sentence("Column Dimensions",
         "{PropertyDescription}{Comparison}{Value}")]
    public class ColumnDoublePropertyVerification : Common.RadControlDoublePropertyVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public ColumnDoublePropertyVerification() : base("radcolumn", typeof(RadColumn))
        {
        }

        public ColumnDoublePropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radcolumn", element, value, typeof(RadColumn), propertyName, propertyDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[1];
            tasks[0] = new ColumnActualWidthQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // This key matches the ending of ColumnActualWidthQuickTask's description, and its
            // value must match a case in GetValueByProperty.
            DescriptionPropertyReference["actual width"] = "ActualWidth";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "actual width";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadColumn>();
            switch (name)
            {
                // ActualWidth is read through the FrameworkElement view of the column, the same
                // cast the quick task uses when it captures the expected value.
                case "ActualWidth": return ((ArtOfTest.WebAii.Silverlight.FrameworkElement)c).ActualWidth;
                // Any other property name throws InvalidOperationException, with the name in the
                // message.
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
