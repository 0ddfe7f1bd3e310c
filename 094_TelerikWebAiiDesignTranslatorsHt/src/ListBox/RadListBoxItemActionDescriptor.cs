/*
 * Records and replays one user action on a list box item: select, check or uncheck. The item
 * translator creates it from a captured click or check, passing the item element, the action and
 * the item text. Execute turns the recorded element into a RadListBoxItem and calls the method
 * that matches ActionType. ToCode writes a call to that same method into generated code. In this
 * class, the text is used only to build the step description.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// Recorded descriptor which represents any action performed by user on the RadListBoxItem. (Select,Check,Uncheck)
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "RadListBoxItemActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class RadListBoxItemActionDescriptor : RadControlAction
    {
        /// <summary>
        /// Chooses the replayed method. The value is set in the constructor or through ActionType.
        /// </summary>
        ListBoxItemActionType action;
        /// <summary>
        /// Item text kept for display. Replay does not locate the item by this text.
        /// </summary>
        string itemText;

        /// <summary>
        /// Creates a new instance of the <see cref="RadListBoxItemActionDescriptor"/>.
        /// </summary>
        public RadListBoxItemActionDescriptor(Element testItem, ListBoxItemActionType actionType, string text)
            : base("RadListBoxItem", testItem)
        {
            action = actionType;
            itemText = text;
            // Maps ControlName to RadListBoxItem, as the other list box item actions in this
            // folder do in their constructors.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));
        }

        /// <summary>
        /// Used for serialization purposes.
        /// </summary>
        public RadListBoxItemActionDescriptor()
        { }

        [Category("Behavior")]
        [Description("ListBox item action type.")]
        [PrimaryProperty]
        [DataMember]
        public ListBoxItemActionType ActionType
        {
            get { return action; }
            set
            {
                action = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Editing this value changes only Description, because Execute acts on ControlElement
        /// whatever the text says.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the listbox item text: available for vizualization only")]
        [DataDriven]
        [DataMember]
        public string Text
        {
            get { return itemText; }
            set
            {
                itemText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Create the description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // For example, Text "Item 1" with ActionType Check gives "'Item 1' action ->
                // 'Check'".
                return string.Format("'{0}' action -> '{1}'", Text, ActionType);
            }
        }

        /// <summary>
        /// Execute the current action
        /// </summary>
        /// <param name="browser">The browser object on which to perform the action.</param>
        public override void Execute(Browser browser)
        {
            // The cast happens before the switch, so it runs even when ActionType matches no case.
            RadListBoxItem item = ControlElement.As<RadListBoxItem>();

            switch (ActionType)
            {
                case ListBoxItemActionType.Select:
                    item.Select();
                    break;
                case ListBoxItemActionType.Check:
                    item.Check();
                    break;
                case ListBoxItemActionType.Uncheck:
                    item.UNCheck();
                    break;
                // Any enum value other than the three handled ones does nothing at replay.
                default:
                    break;
            }
        }

        /// <summary>
        /// Generate the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // These cases mirror the ones in Execute. An unmatched ActionType leaves only what
            // base.ToCode emitted, with no method call added.
            switch (ActionType)
            {
                case ListBoxItemActionType.Select:
                    InvokeMethod("RadListBoxItem", typeof(RadListBoxItem), true, "Select", new object[] { });
                    break;
                case ListBoxItemActionType.Check:
                    InvokeMethod("RadListBoxItem", typeof(RadListBoxItem), true, "Check", new object[] { });
                    break;
                case ListBoxItemActionType.Uncheck:
                    // The generated name "UNCheck" must match the method Execute calls. All three
                    // calls take no arguments.
                    InvokeMethod("RadListBoxItem", typeof(RadListBoxItem), true, "UNCheck", new object[] { });
                    break;
            }
        }
    }
}
