/*
 * Is/is-not verification for RadTreeView items, plus the quick tasks that create it or related
 * typed verifications. A quick task reads a property from IRadTreeViewItem in Initialize, saves
 * the item's text for its description, and in GetTask builds a verification that names the
 * property. GetValueByProperty resolves such a name against ControlElement.
 * DescriptionPropertyReference maps wording to property names. Any name placed there or passed by
 * a quick task needs a case in the GetValueByProperty switch; otherwise InvalidOperationException
 * is thrown.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    using System.Windows;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.Common.Design.Extensibility;
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;


    /// <summary>
    /// The sentence template's placeholders use the same names as the keys set in
    /// InitializeDefaultSentenceLoadParameters.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadTreeViewItemIsOrIsNotVerification")]
    [Sentence("Item State", "Item{IsOrIsNot}{PropertyDescription}")]
    public class TreeViewItemIsOrIsNotVerification 
        : RadControlIsOrIsNotVerificationDescriptor, 
        IQuickTasks
    {
        /// <summary>
        /// Supplies only the tag and interface type; element, value and descriptions are left to
        /// the base defaults.
        /// </summary>
        public TreeViewItemIsOrIsNotVerification()
            : base("radtreeviewitem", typeof(IRadTreeViewItem))
        {
            
        }

        /// <summary>
        /// Passes the element, captured value, property name and both description pieces through to
        /// the base, together with the item tag and type.
        /// </summary>
        public TreeViewItemIsOrIsNotVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string descriptionPrefix,
            string stateDescription)
            : base("radtreeviewitem", element, value, typeof(IRadTreeViewItem), propertyName, descriptionPrefix, stateDescription)
        {
            
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Offers only the expanded and selected quick tasks, building a new array and new task
            // instances on each call.
            return new IQuickTask[] { 
                new ItemExpandedQuickTask(),
                new ItemSelectedQuickTask() };
        }

        #endregion

        #region RadControlIsOrIsN

        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the wording shown to the user and values are property names; each value
            // must have a case in GetValueByProperty.
            DescriptionPropertyReference["expanded"] = "IsExpanded";
            DescriptionPropertyReference["selected"] = "IsSelected";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The defaults pair the "expanded" wording with IsExpanded, matching the first entry
            // of DescriptionPropertyReference.
            DefaultSentenceLoadParameters["PropertyDescription"] = "expanded";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsExpanded";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast happens on each call, so the returned value reflects the item's state at
            // that moment.
            IRadTreeViewItem item = ControlElement.CastAs<IRadTreeViewItem>();
            switch (name)
            {
                case "IsExpanded":
                    return item.IsExpanded;
                case "IsSelected":
                    return item.IsSelected;
                default:
                    // Any other name, for example "ItemText", ends here with an exception naming
                    // the property.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #endregion
    }

    public class ItemExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText;

        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "expanded"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsExpanded" is one of the two names the switch above handles.
            return new TreeViewItemIsOrIsNotVerification(ControlElement, Value, "IsExpanded", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTreeViewItem item = element.CastAs<IRadTreeViewItem>();
            bool val = item.IsExpanded;

            // Save item name
            itemText = item.ItemText;

            Initialize("radtreeviewitem", element, val);
            return true;
        }
    }

    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        private string itemText;

        protected override string PropertyDescription
        {
            // With caption "Node 1" this reads "'Node 1' index".
            get { return string.Format("'{0}' index", itemText); }
        }

        public override AutomationDescriptor GetTask()
        {
            // Builds an integer verification rather than an is/is-not one, so this task needs no
            // case in GetValueByProperty.
            return new TreeViewItemIntegerPropertyVerification(ControlElement, Value, "ItemIndex", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTreeViewItem item = element.CastAs<IRadTreeViewItem>();
            int val = item.ItemIndex;
            itemText = item.ItemText;

            Initialize("radtreeviewitem", element, val);
            return true;
        }
    }

    public class ItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText;

        protected override string DescriptionStart
        {
            // Quotes the caption saved in Initialize; before Initialize it renders as "''".
            get { return String.Format("'{0}'", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "selected"; }
        }


        public override AutomationDescriptor GetTask()
        {
            // "IsSelected" is handled by the GetValueByProperty switch.
            return new TreeViewItemIsOrIsNotVerification(ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTreeViewItem item = element.CastAs<IRadTreeViewItem>();
            bool val = item.IsSelected;
            itemText = item.ItemText;

            Initialize("radtreeviewitem", element, val);
            return true;
        }
    }

    public class ItemTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Text is itself the checked value, so no caption field is kept and the description
            // stays "text".
            return new TreeViewItemStringPropertyVerification(
                ControlElement,
                Value,
                "ItemText",
                PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            string val = element.CastAs<IRadTreeViewItem>().ItemText;
            Initialize("radtreeviewitem", element, val);
            return true;
        }
    }
}
