/*
 * Records and replays a click on the edit or delete button of a RadGrid data cell. The action type
 * and item index come from the constructor or from the data-contract properties. Execute and
 * ToCode both switch on ActionType to choose between EditButtonClick and DeleteButtonClick, so the
 * replayed step and the generated code call the same control method. Description turns the index
 * and type into display text.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name = "ItemEditDeleteAction")]
    public class ItemEditDeleteAction : RadControlAction
    {
        /// <summary>
        /// Serialized through ActionType, this chooses which button Execute clicks and which method
        /// name ToCode emits.
        /// </summary>
        GridEditDeleteActionType type;
        /// <summary>
        /// Serialized and data-driven through ItemIndex, but within this class it appears only in
        /// Description, not in Execute or ToCode.
        /// </summary>
        int index;
        
        public ItemEditDeleteAction(Element dataCell, GridEditDeleteActionType actionType, int itemIndex)
            : base("RadGridDataItem", dataCell)
        {
            this.type = actionType;
            this.index = itemIndex;
            // Maps ControlName to RadGridDataCellHtmlControl. ToCode later names the same key and
            // type, so the generated call targets the element registered here.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }

        /// <summary>
        /// Creates a new instance of the ItemEditDeleteAction class.
        /// </summary>
        public ItemEditDeleteAction()
        {
        }

        [DataMember(Name = "ActionType")]
        [Category("Behavior")]
        [Description("The action type -- either 'edit' or 'delete'.")]
        public GridEditDeleteActionType ActionType
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
                // Raises the property-changed notification under the same name used for
                // serialization, after the field is stored.
                this.OnPropertyChanged("ActionType");
            }
        }

        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "ItemIndex")]
        [Description("The item index.")]
        [ReadOnly(true)]
        public int ItemIndex
        {
            get
            {
                return index;
            }

            set
            {
                index = value;
                this.OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: ItemIndex 3 with Delete gives "item '3' 'Delete' action.".
                return string.Format("item '{0}' '{1}' action.", ItemIndex, ActionType.ToString());
            }
        }

        /// <summary>
        /// This function is called by the automation engine on the client Side (when 
        /// playing tests from VisualStudio). Implement this function to specify the actions
        /// performed by this descriptor when executed
        /// </summary>
        /// <param name="browser">The Browser that is targeted to execute this descriptor</param>
        public override void Execute(Browser browser)
        {
            // Wraps the recorded cell element as the data-cell control before any click is sent.
            RadGridDataCellHtmlControl control = this.ControlElement.As<RadGridDataCellHtmlControl>();

            // An ActionType other than Edit or Delete matches no case and clicks nothing.
            switch (ActionType)
            {
                case GridEditDeleteActionType.Edit:
                    control.EditButtonClick();
                    break;
                
                case GridEditDeleteActionType.Delete:
                    control.DeleteButtonClick();
                    break;
            }
        }

        /// <summary>
        /// Generate code for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The base code generation runs first, and the method call is appended after it.
            base.ToCode();

            string methodName = string.Empty;
            switch (ActionType)
            {
                case GridEditDeleteActionType.Edit:
                    methodName = "EditButtonClick";
                    break;

                case GridEditDeleteActionType.Delete:
                    methodName = "DeleteButtonClick";
                    break;
            }

            // Emits a call to the chosen method on the control registered under ControlName, using
            // the same control type that Execute wraps.
            this.InvokeMethod(ControlName, typeof(RadGridDataCellHtmlControl), true, methodName);
        }
    }
}
