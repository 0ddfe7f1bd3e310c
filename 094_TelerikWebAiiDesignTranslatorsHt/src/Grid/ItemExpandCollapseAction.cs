/*
 * Records a click on the expand/collapse toggle of a grid data cell, for replay or code
 * generation. The constructor captures the name of the cell's parent GridTableView for the
 * description. Execute and ToCode both call ExpandCollapseButtonClick, so ActionType and ItemIndex
 * change only the Description text, not what is clicked.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid",
        Name = "ItemExpandCollapseAction")]
    public class ItemExpandCollapseAction : RadControlAction
    {
        private int itemIndex;
        private string tableName;
        private ExpandCollapseActionType action;

        public ItemExpandCollapseAction(Element gridCell, int itemIndex, ExpandCollapseActionType actionType)
            : base("RadGridDataCell", gridCell)
        {
            this.itemIndex = itemIndex;
            this.action = actionType;
            // Resolved once at record time, so the cell must sit inside a GridTableView when the
            // action is created. The serialization constructor leaves tableName unset until
            // TableName is supplied.
            this.tableName = gridCell.As<GridDataCell>().Parent<GridTableView>().Name;
            // GridDataCell matches the wrapper Execute converts to and the type named in the
            // generated call.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        public ItemExpandCollapseAction()
        {
        }

        #region Properties
        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The item index of the item to be expanded or collapsed. Used only for description.")]
        [System.ComponentModel.Category("Behavior")]
        public int ItemIndex
        {
            get
            {
                return itemIndex;
            }
            set
            {
                itemIndex = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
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

        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("Determines whether the action is 'Expand' or 'Collapse'. Used only for description.")]
        [System.ComponentModel.Category("Behavior")]
        public ExpandCollapseActionType ActionType
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                OnPropertyChanged("ActionType");
            }
        } 
        #endregion

        #region Overrides
        protected override string Description
        {
            get
            {
                string tableString = string.IsNullOrEmpty(TableName) ? string.Empty : string.Format("table '{0}' ", TableName);
                // Example: TableName "Orders", ActionType Expand and ItemIndex 2 give "table
                // 'Orders' 'Expand' item '2'."; tableString already ends with a space, so an empty
                // TableName yields "'Expand' item '2'." with no leading gap.
                return string.Format("{0}'{1}' item '{2}'.", tableString, ActionType.ToString(), ItemIndex);
            }
        }

        public override void Execute(Browser browser)
        {
            GridDataCell gridCell = ControlElement.As<GridDataCell>();
            // One toggle call serves both Expand and Collapse; ActionType is not consulted here.
            gridCell.ExpandCollapseButtonClick();
        }
        /// <summary>
        /// Generates code for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The generated code likewise ignores ActionType and emits the single toggle call.
            InvokeMethod(ControlName, typeof(GridDataCell), true, "ExpandCollapseButtonClick");
        } 
        #endregion
    }
}
