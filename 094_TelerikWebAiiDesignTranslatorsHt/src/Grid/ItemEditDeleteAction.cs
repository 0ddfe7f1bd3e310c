/*
 * Records a click on the edit or delete button of a grid data cell, for replay or for generated
 * test code. ActionType picks the button in Execute and in ToCode, each with its own switch, so a
 * new enum case must be added to both. ItemIndex and TableName only shape the Description text.
 * The cell acted on is the element passed to the constructor.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Name fixes the serialized type name independently of the CLR class name, and Namespace keeps
    /// it in the shared grid contract namespace.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid",
        Name = "ItemEditDeleteAction")]
    public class ItemEditDeleteAction : RadControlAction
    {
        private GridEditDeleteActionType type;
        private int index;
        private string tableName;

        public ItemEditDeleteAction(Element dataCell, GridEditDeleteActionType actionType, int itemIndex, string tableName)
            : base("RadGridDataItem", dataCell)
        {
            this.type = actionType;
            this.index = itemIndex;
            this.tableName = tableName;
            // GridDataCell is the wrapper Execute converts ControlElement into and the type ToCode
            // names in the emitted call.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
        }

        /// <summary>
        /// Serization ctor.
        /// </summary>
        public ItemEditDeleteAction()
        {
        }

        #region Properties
        /// <summary>
        /// ActionType and ItemIndex carry explicit DataMember names, so renaming the C# properties
        /// does not change what is written to or read from serialized data.
        /// </summary>
        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ActionType")]
        [System.ComponentModel.Description("The action type -- either 'edit' or 'delete'.")]
        [System.ComponentModel.Category("Behavior")]
        public GridEditDeleteActionType ActionType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ActionType");
            }
        }

        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ItemIndex")]
        [System.ComponentModel.Description("The item index. Used only for description.")]
        [System.ComponentModel.Category("Behavior")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("The parent Grid table view name.")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Behavior")]
        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        #endregion

        #region Overrides
        protected override string Description
        {
            get
            {
                // Example: TableName "Orders", ItemIndex 3 and ActionType Edit give "table
                // 'Orders' item '3' 'Edit' action."; a null or empty TableName drops the table
                // prefix entirely.
                string tableString = string.IsNullOrEmpty(TableName) ? string.Empty : string.Format("table '{0}' ", TableName);
                string actionString = string.Format("item '{0}' '{1}' action.", ItemIndex, ActionType.ToString());
                return tableString + actionString;
            }
        }

        public override void Execute(Browser browser)
        {
            GridDataCell dataCell = ControlElement.As<GridDataCell>();
            // Any ActionType other than Edit or Delete falls through the switch and clicks
            // nothing.
            switch (ActionType)
            {
                case GridEditDeleteActionType.Edit:
                    dataCell.EditButtonClick();
                    break;
                case GridEditDeleteActionType.Delete:
                    dataCell.DeleteButtonClick();
                    break;
            }
        }

        /// <summary>
        /// Generate code for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // methodName stays empty when ActionType matches neither case, and that empty string
            // is what reaches InvokeMethod.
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
            InvokeMethod(ControlName, typeof(GridDataCell), true, methodName);
        }
        #endregion
    }
}
