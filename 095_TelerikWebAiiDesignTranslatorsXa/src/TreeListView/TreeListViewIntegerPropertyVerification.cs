/*
 * Describes a serializable integer comparison on a whole tree list view for its root item count
 * and its column count. Its two quick tasks create it through the full constructor, and the phrase
 * map pairs each phrase with a property name. GetValueByProperty reads the matching count from the
 * live control when the step runs.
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
    [DataContract(Name = "RadTreeListViewIntegerPropertyVerification")]
    [Sentence("TreeListView Count",
        "{PropertyDescription}{Comparison}{Value}")]
    public class TreeListViewIntegerPropertyVerification : Common.RadControlIntegerPropertyVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public TreeListViewIntegerPropertyVerification() : base("radtreelistview", typeof(RadTreeListView))
        {
        }

        public TreeListViewIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtreelistview", element, value, typeof(RadTreeListView), propertyName, propertyDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[2];
            tasks[0] = new RootItemCountQuickTask();
            tasks[1] = new ColumnCountQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // "root item count" maps to TreeListItems.Count, the same name the item verification
            // uses for sub items, but here it is read from the control itself.
            DescriptionPropertyReference["root item count"] = "TreeListItems.Count";
            DescriptionPropertyReference["column count"] = "Columns.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // New sentences default to the root item count.
            DefaultSentenceLoadParameters["PropertyDescription"] = "root item count";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadTreeListView>();
            switch (name)
            {
                // Both counts are read from the RadTreeListView's collections at call time. Any
                // other name throws InvalidOperationException.
                case "TreeListItems.Count": return c.TreeListItems.Count;
                case "Columns.Count": return c.Columns.Count;
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
