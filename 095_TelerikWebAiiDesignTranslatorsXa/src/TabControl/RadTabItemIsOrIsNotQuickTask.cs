/*
 * Quick tasks for single RadTabItem elements, plus one for the tab control's item count. Each item
 * task reads one property from IRadTabItem in Initialize. Most also save the item's ItemText in a
 * private field, which DescriptionStart or PropertyDescription quote. For example, text Home
 * yields "'Home'" or "'Home' index". GetTask therefore belongs after Initialize: before it,
 * string.Format renders the null field as an empty string, giving "''". The item tasks pass the
 * "radtabitem" tag to the base Initialize, while ItemCountQuickTask reads IRadTabControl and
 * passes "radtabcontrol".
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;

    public class ItemIsMouseOverQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Caption of the tab item, captured in Initialize and quoted in DescriptionStart.
        /// </summary>
        private string itemText;

        protected override string PropertyDescription
        {
            get { return "in mouse over state"; }
        }

        protected override string DescriptionStart
        {
            // With ItemText "Home" this yields "'Home'", which is passed to the verification
            // together with "in mouse over state".
            get { return string.Format("'{0}'", itemText); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsMouseOver" must name the same IRadTabItem member that Initialize reads.
            return new TabItemIsOrIsNotVerification(ControlElement, Value, "IsMouseOver", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTabItem tabItem = element.CastAs<IRadTabItem>();
            // Mouse-over is read at the instant Initialize runs, so it reflects where the pointer
            // is at that moment.
            bool val = tabItem.IsMouseOver;
            itemText = tabItem.ItemText;
            Initialize("radtabitem", element, val);
            return true;
        }
    }

    public class ItemIsBreakQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Item caption saved by Initialize for DescriptionStart, the same as in the mouse-over
        /// task.
        /// </summary>
        string itemText;
        protected override string PropertyDescription
        {
            get { return "a break one"; }
        }

        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", itemText); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabItemIsOrIsNotVerification(ControlElement, Value, "IsBreak", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTabItem tabItem = element.CastAs<IRadTabItem>();
            // IsBreak is captured together with the caption; "IsBreak" in GetTask must match this
            // member.
            bool val = tabItem.IsBreak;
            itemText = tabItem.ItemText;
            Initialize("radtabitem", element, val); 
            return true;
        }
    }

    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Caption used inside PropertyDescription, because property-style tasks have no
        /// DescriptionStart.
        /// </summary>
        private string text;

        protected override string PropertyDescription
        {
            // With caption "Home" this reads "'Home' index".
            get { return string.Format("'{0}' index", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabItemIntegerPropertyVerification(ControlElement, Value, "ItemIndex", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTabItem tabItem = element.CastAs<IRadTabItem>();
            // ItemIndex is captured as an int and checked through an integer verification under
            // the "ItemIndex" name.
            int val = tabItem.ItemIndex;
            text = tabItem.ItemText;
            Initialize("radtabitem", element, val);
            return true;
        }
    }

    public class ItemIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText;
        protected override string PropertyDescription
        {
            get { return "selected"; }
        }

        protected override string DescriptionStart
        {
            get{ return string.Format("'{0}'", itemText); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabItemIsOrIsNotVerification(ControlElement, Value, "IsSelected", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTabItem tabItem = element.CastAs<IRadTabItem>();
            // Selection state is captured together with the caption; GetTask passes "IsSelected"
            // to match.
            bool val = tabItem.IsSelected;
            itemText = tabItem.ItemText;
            Initialize("radtabitem", element, val);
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
            // Text is the value being checked here, so no caption field is saved and the
            // description is simply "text".
            return new TabItemStringPropertyVerification(ControlElement, Value, "ItemText", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            string val = element.CastAs<IRadTabItem>().ItemText;
            Initialize("radtabitem", element, val);
            return true;
        }
    }

    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "TabItemElements.Count" is the same dotted member path that Initialize reads to get
            // the count.
            return new TabControlIntegerPropertyVerification(ControlElement, Value, "TabItemElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // Casts to IRadTabControl, not IRadTabItem, so the target must be the tab control. A
            // control with no items yields 0.
            int val = element.CastAs<IRadTabControl>().TabItemElements.Count;
            Initialize("radtabcontrol", element, val);
            return true;
        }
    }
}
