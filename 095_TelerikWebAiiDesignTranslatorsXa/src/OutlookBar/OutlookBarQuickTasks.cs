/*
 * Quick tasks that each read one current value from an outlook bar, one of its items, its
 * minimized area or a minimized item, and turn it into a ready verification. Initialize casts the
 * target to the control interface, reads the value, and passes the XAML tag, element and value to
 * the base Initialize. GetTask then wraps ControlElement and Value in the matching verification
 * descriptor, together with a property path that must equal a case in that descriptor's
 * GetValueByProperty. Initialize always returns true, and it must run before GetTask, because the
 * value and any description fields are captured there.
 */
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.OutlookBar
{
    public class HeaderTextQuickTask : RadControlPropertyQuickTask
    {
        #region CustomStuff
        protected override string PropertyDescription
        {
            get { return "header text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new OutlookBarStringPropertyVerification(this.ControlElement, this.Value, "HeaderText", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The direct cast throws InvalidCastException if the target is not a FrameworkElement.
            FrameworkElement fe = (FrameworkElement)currentElement;
            string itemText = fe.CastAs<IRadOutlookBar>().HeaderText;

            this.Initialize("radoutlookbar", fe, itemText);
            return true;
        }
        #endregion
    }

    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        #region CustomStuff
        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path "ItemElements.Count" counts the items of the whole bar; a bar with five
            // items yields an expected value of 5.
            return new OutlookBarIntegerPropertyVerification(this.ControlElement, this.Value, "ItemElements.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            int itemCount = fe.CastAs<IRadOutlookBar>().ItemElements.Count;

            this.Initialize("radoutlookbar", fe, itemCount);
            return true;
        }
        #endregion
    }

    public class SelectedIndexQuickTask : RadControlPropertyQuickTask
    {
        #region CustomStuff
        protected override string PropertyDescription
        {
            get { return "selected item index"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new OutlookBarIntegerPropertyVerification(this.ControlElement, this.Value, "SelectedIndex", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            // The bar's SelectedIndex at initialization becomes the expected value, so the
            // verification expects that same index later.
            int selectedIndex = fe.CastAs<IRadOutlookBar>().SelectedIndex;

            this.Initialize("radoutlookbar", fe, selectedIndex);
            return true;
        }
        #endregion
    }

    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Item text captured in Initialize and used only to word the description; null until
        /// Initialize runs.
        /// </summary>
        private string text;
        #region CustomStuff
        protected override string PropertyDescription
        {
            // For an item whose text is "Calendar" this yields "'Calendar' index"; before
            // Initialize the null text formats as empty, giving "'' index".
            get { return string.Format("'{0}' index", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new OutlookBarItemIntegerPropertyVerification(this.ControlElement, this.Value, "ItemIndex", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            IRadOutlookBarItem item = fe.CastAs<IRadOutlookBarItem>();
            text = item.ItemText;
            int itemIndex = item.ItemIndex;

            // The expected value is the index, not the text; the text only labels the sentence.
            this.Initialize("radoutlookbaritem", fe, itemIndex);
            return true;
        }
        #endregion
    }

    public class ItemTextQuickTask : RadControlPropertyQuickTask
    {
        #region CustomStuff
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new OutlookBarItemStringPropertyVerification(this.ControlElement, this.Value, "ItemText", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            string itemText = fe.CastAs<IRadOutlookBarItem>().ItemText;

            this.Initialize("radoutlookbaritem", fe, itemText);
            return true;
        }
        #endregion
    }

    public class ItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Item text captured in Initialize to start the sentence; it does not affect the value
        /// that is checked.
        /// </summary>
        private string itemText;
        #region CustomStuff
        protected override string DescriptionStart
        {
            // Text "Inbox" gives "'Inbox'", with the quotes added here.
            get { return string.Format("'{0}'", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "selected"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new OutlookBarItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsSelected", this.DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            IRadOutlookBarItem item = fe.CastAs<IRadOutlookBarItem>();

            // The current flag becomes the expected value, so a selected item records a check that
            // it is selected.
            bool isselected = item.IsSelected;
            itemText = item.ItemText;
           
            this.Initialize("radoutlookbaritem", fe, isselected);
            return true;
        }
        #endregion
    }

    public class MinimizedItemCountQuickTask : RadControlPropertyQuickTask
    {
        #region CustomStuff
        /// <summary>
        /// Uses the same "item count" wording as ItemCountQuickTask, but the path
        /// "MinimizedItemElements.Count" counts only the items in the minimized area.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MinimizedOutlookBarAreaIntegerPropertyVerification(this.ControlElement, this.Value, "MinimizedItemElements.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            int itemCount = fe.CastAs<IMinimizedOutlookBarArea>().MinimizedItemElements.Count;
            
            this.Initialize("minimizedoutlookbararea", fe, itemCount);
            return true;
        }
        #endregion
    }

    public class MinimizedItemIndexQuickTask : RadControlPropertyQuickTask
    {
        #region CustomStuff
        protected override string PropertyDescription
        {
            get { return "index"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path "ItemIndex" here refers to the minimized item, so it is paired with the
            // minimized item verification rather than the full item one.
            return new MinimizedOutlookBarItemIntegerPropertyVerification(this.ControlElement, this.Value, "ItemIndex", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            int itemIndex = fe.CastAs<IMinimizedOutlookBarItem>().ItemIndex;

            this.Initialize("minimizedoutlookbaritem", fe, itemIndex);
            return true;
        }
        #endregion
    }

    public class MinimizedItemIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Index captured in Initialize and used to label the sentence, where full items use their
        /// text instead.
        /// </summary>
        private int itemIndex;
        #region CustomStuff
        protected override string DescriptionStart
        {
            // Index 3 gives "'3'"; before Initialize the field is 0, giving "'0'".
            get { return string.Format("'{0}'", itemIndex); }
        }

        protected override string PropertyDescription
        {
            get { return "selected"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MinimizedOutlookBarItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsSelected", this.DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            IMinimizedOutlookBarItem item = fe.CastAs<IMinimizedOutlookBarItem>();

            bool isselected = item.IsSelected;
            itemIndex = item.ItemIndex;
           
            // The flag, not the index, is the expected value passed on.
            this.Initialize("minimizedoutlookbaritem", fe, isselected);
            return true;
        }
        #endregion
    }
}
