/*
 * Describes a serializable true/false verification on a tree list view item for three states:
 * expanded, selected and alternate. Its three quick tasks create it through the full constructor,
 * and the phrase map pairs each state phrase with a property name. GetValueByProperty reads that
 * flag from the live item, so the check reflects the item's state when it runs.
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
    [DataContract(Name = "RadTreeListViewItemIsOrIsNotVerification")]
    [Sentence("Item State",
        "Item{IsOrIsNot}{PropertyDescription}")]
    public class ItemIsOrIsNotVerification : Common.RadControlIsOrIsNotVerificationDescriptor, ATT.Descriptors.IQuickTasks
    {
        public ItemIsOrIsNotVerification() : base("radtreelistviewitem", typeof(RadTreeListViewItem))
        {
        }

        public ItemIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string descriptionPrefix, string stateDescription)
            : base("radtreelistviewitem", element, value, typeof(RadTreeListViewItem), propertyName, descriptionPrefix, stateDescription) { }

        public ATT.Descriptors.IQuickTask[] GetQuickTasks()
        {
            var tasks = new ATT.Descriptors.IQuickTask[3];
            tasks[0] = new ItemIsExpandedQuickTask();
            tasks[1] = new ItemIsSelectedQuickTask();
            tasks[2] = new ItemIsAlternateQuickTask();
            return tasks;
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each value must equal a case label in GetValueByProperty, or verification throws
            // InvalidOperationException.
            DescriptionPropertyReference["expanded"] = "IsExpanded";
            DescriptionPropertyReference["selected"] = "IsSelected";
            DescriptionPropertyReference["alternate"] = "IsAlternate";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence opens on the expanded check, with IsOrIsNot tied to IsExpanded.
            DefaultSentenceLoadParameters["PropertyDescription"] = "expanded";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsExpanded";
        }

        protected override object GetValueByProperty(string name)
        {
            var c = ControlElement.CastAs<RadTreeListViewItem>();
            switch (name)
            {
                // IsExpanded and IsSelected come through the RadTreeViewItem cast, while
                // IsAlternate is read from RadTreeListViewItem itself.
                case "IsExpanded": return ((RadTreeViewItem)c).IsExpanded;
                case "IsSelected": return ((RadTreeViewItem)c).IsSelected;
                case "IsAlternate": return c.IsAlternate;
                default: throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
