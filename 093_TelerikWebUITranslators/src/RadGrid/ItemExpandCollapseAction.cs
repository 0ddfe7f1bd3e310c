/*
 * Describes a recorded step that expands or collapses a grid data item, keeping the item index and
 * action type as serialisable, data-driven properties. Execute replays it against a live data
 * cell, and ToCode emits the equivalent call into generated test code.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.CodeDom;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Action to expand or collapse grid item(s).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ItemExpandCollapseAction")]
    public class ItemExpandCollapseAction : Common.RadControlAction
    {
        #region Private Members

        int itemIndex = 0;
        ExpandCollapseActionType action;
        #endregion
        #region Constructors
        public ItemExpandCollapseAction(Element gridCell, int itemIndex, ExpandCollapseActionType actionType)
            : base("RadGridDataItem", gridCell)
        {
            this.itemIndex = itemIndex;
            action = actionType;
            // Maps ControlName to RadGridDataCellHtmlControl in TargetsCustomControlTypes, the
            // same type ToCode names for the generated call.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
		}
        /// <summary>
        /// Leaves itemIndex at 0 and the action at its default, for creation without a cell.
        /// </summary>
        public ItemExpandCollapseAction()
            : base()
        {
        }
        #endregion Constructors

        #region Properties

        [Category("Behavior")]
        [Description("The item index of the item to be expanded or collapsed.")]
        [ReadOnly(true)]
        [DataDriven]
        [DataMember]
        public int ItemIndex
        {
            get { return itemIndex; }
            set { itemIndex = value; OnPropertyChanged("ItemIndex"); }
        }

        [Category("Behavior")]
        [Description("Determines whether the action is 'Expand' or 'Collapse'.")]
        [ReadOnly(true)]
        [DataMember]
        public ExpandCollapseActionType ActionType
        {
            get { return action; }
            set { action = value; OnPropertyChanged("ActionType"); }

        }

        protected override string Description
        {
            get
            {
                // Item 3 with Expand reads "item '3' 'Expand' action."
                return string.Format("item '{0}' '{1}' action.", ItemIndex, ActionType.ToString());
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Neither ItemIndex nor ActionType is read here; replay clicks the target cell's
        /// expand/collapse button whatever ActionType holds.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadGridDataCellHtmlControl dataCell = ControlElement.As<RadGridDataCellHtmlControl>();
            dataCell.ExpandCollapseButtonClick();
        }

        public override void ToCode()
        {
            // base.ToCode runs first, then the call to ExpandCollapseButtonClick is emitted on the
            // control named ControlName.
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadGridDataCellHtmlControl), true, "ExpandCollapseButtonClick");
        }
        #endregion Public methods
    }
}
