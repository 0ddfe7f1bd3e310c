/*
 * Describes a serializable integer comparison on a tree list view item for its item index, its
 * child item count and its header cell count. Its three quick tasks create it through the full
 * constructor, and the phrase map links each phrase to a property name. GetValueByProperty reads
 * the chosen value from the live item when the verification runs.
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
    [DataContract(Name = "RadTreeListViewItemIntegerPropertyVerification")]
    [Sentence("TreeListViewItem Count",
        "{PropertyDescription}{Comparison}{Value}")]
    public class ItemIntegerPropertyVerification : Common.RadControlIntegerPropertyVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public ItemIntegerPropertyVerification() : base("radtreelistviewitem", typeof(RadTreeListViewItem))
        {
        }

        public ItemIntegerPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtreelistviewitem", element, value, typeof(RadTreeListViewItem), propertyName, propertyDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[3];
            tasks[0] = new ItemIndexQuickTask();
            tasks[1] = new SubItemCountQuickTask();
            tasks[2] = new ItemHeaderCellCountQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The phrase keys map to names that GetValueByProperty matches literally, including
            // the dotted TreeListItems.Count and HeaderCells.Count.
            DescriptionPropertyReference["item index"] = "ItemIndex";
            DescriptionPropertyReference["sub item count"] = "TreeListItems.Count";
            DescriptionPropertyReference["header cell count"] = "HeaderCells.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // New sentences default to the item index check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadTreeListViewItem>();
            switch (name)
            {
                // ItemIndex is read through the RadTreeViewItem view of the item, while both
                // counts come from RadTreeListViewItem's own collections. Any other name throws
                // InvalidOperationException.
                case "ItemIndex": return ((RadTreeViewItem)c).ItemIndex;
                case "TreeListItems.Count": return c.TreeListItems.Count;
                case "HeaderCells.Count": return c.HeaderCells.Count;
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
