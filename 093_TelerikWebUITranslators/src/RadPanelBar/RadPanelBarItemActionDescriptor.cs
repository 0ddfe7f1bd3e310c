/*
 * Describes a recorded action on a RadPanelBar item: expand, collapse, select or focus. The action
 * type and item text are serialized. Execute replays the action on the live item by converting
 * ControlElement to RadPanelBarItemHtmlControl. ToCode emits a call to the same-named method. The
 * item text is used only in Description, not to locate the item.
 */
using System;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    /// <summary>
    /// Represents a PanelBar item action descriptor.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RadPanelBarItemActionDescriptor")]
    public class RadPanelBarItemActionDescriptor : RadControlAction
    {
        private string text;
        private PanelBarItemActionType actionType;

        /// <summary>
        /// Registers RadPanelBarItemHtmlControl under the control name "RadPanelBarItem", the same
        /// name ToCode passes to InvokeMethod.
        /// </summary>
        public RadPanelBarItemActionDescriptor(Element panelBarItem, PanelBarItemActionType actionType, string itemText)
            : base("RadPanelBarItem", panelBarItem)
        {
            this.actionType = actionType;
            text = itemText;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItemHtmlControl));
        }

        /// <summary>
        /// Leaves the text null and the action type at its default enum value, and registers no
        /// control type.
        /// </summary>
        public RadPanelBarItemActionDescriptor()
            : base()
        { }

        [Description("The action type of the panelbar item.")]
        [Category("Behavior")]
        [System.Runtime.Serialization.DataMember(Name = "ActionType")]
        public PanelBarItemActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Marked read-only for display but still settable in code, and data-driven.
        /// </summary>
        [ReadOnly(true)]
        [DataDriven]
        [Category("Behavior")]
        [System.Runtime.Serialization.DataMember(Name = "ItemText")]
        [Description("The text of the panelbar item.")]
        public string ItemText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("ItemText");
            }
        }

        protected override string Description
        {
            // Example: item text "Products" with Expand gives "'Products' action -> 'Expand'".
            get { return string.Format("'{0}' action -> '{1}'", this.ItemText, this.ActionType.ToString()); }
        }

        public override void Execute(Browser browser)
        {
            RadPanelBarItemHtmlControl current = ControlElement.As<RadPanelBarItemHtmlControl>();
            // An action type outside these four cases does nothing.
            switch (this.ActionType)
            {
                case PanelBarItemActionType.Expand:
                    current.Expand();
                    break;
                case PanelBarItemActionType.Collapse:
                    current.Collapse();
                    break;
                case PanelBarItemActionType.Select:
                    current.Select();
                    break;
                case PanelBarItemActionType.Focus:
                    current.Focus();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // Same four cases as Execute; any other action type produces only the base code.
            switch (this.ActionType)
            {
                case PanelBarItemActionType.Expand:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItemHtmlControl), true, "Expand");
                    break;
                case PanelBarItemActionType.Collapse:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItemHtmlControl), true, "Collapse");
                    break;
                case PanelBarItemActionType.Select:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItemHtmlControl), true, "Select");
                    break;
                case PanelBarItemActionType.Focus:
                    InvokeMethod("RadPanelBarItem", typeof(RadPanelBarItemHtmlControl), true, "Focus");
                    break;
            }
        }
    }
}
