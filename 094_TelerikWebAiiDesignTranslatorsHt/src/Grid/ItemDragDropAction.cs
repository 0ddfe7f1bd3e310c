/*
 * Records a drag-and-drop of one grid row onto another, so it can be replayed against a live page
 * or emitted as test code. The constructor stores the dragged and target indexes and a display
 * string of selected indexes, and ties the control name to GridTableView. Execute and ToCode both
 * fetch DraggedIndex and TargetIndex by property name through BindData and BindDataCode, so those
 * two values can be data driven. SelectedIndexes only feeds the Description text.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// The explicit contract Namespace and Name keep the serialized identity fixed even if the CLR
    /// class or namespace is renamed.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid",
        Name = "ItemDragDropAction")]
    public class ItemDragDropAction : RadControlAction
    {
        private int draggedItemIndex;
        private int targetItemIndex;
        private string selectedIndexes;

        public ItemDragDropAction(Element table, int draggedIndex, int targetIndex, string selectedIndexes)
            : base("RadGridTable", table)
        {
            this.draggedItemIndex = draggedIndex;
            this.targetItemIndex = targetIndex;
            this.selectedIndexes = selectedIndexes;
            // Registers GridTableView as the wrapper type for this control name, matching the type
            // Execute converts to and the type ToCode names in the generated call.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        public ItemDragDropAction()
        {
        }

        #region Properties
        [System.Runtime.Serialization.DataMember]
        [DataDriven]
        [System.ComponentModel.Description("The dragged item index.")]
        [System.ComponentModel.Category("Behavior")]
        public int DraggedIndex
        {
            get
            {
                return draggedItemIndex;
            }
            set
            {
                draggedItemIndex = value;
                OnPropertyChanged("DraggedIndex");
            }
        }

        [System.Runtime.Serialization.DataMember]
        [DataDriven]
        [System.ComponentModel.Description("The target item index.")]
        [System.ComponentModel.Category("Behavior")]
        public int TargetIndex
        {
            get
            {
                return targetItemIndex;
            }
            set
            {
                targetItemIndex = value;
                OnPropertyChanged("TargetIndex");
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("The indexes of the selected items that are being dragged.")]
        [System.ComponentModel.Category("Behavior")]
        public string SelectedIndexes
        {
            get
            {
                return selectedIndexes;
            }
            set
            {
                selectedIndexes = value;
                OnPropertyChanged("SelectedIndexes");
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: selectedIndexes "1,2" and TargetIndex 5 give "drag & drop items with
                // indexes '1,2' over item with index '5'."
                return string.Format("drag & drop items with indexes '{0}' over item with index '{1}'.", selectedIndexes, TargetIndex);
            }
        }

        /// <summary>
        /// Executes the action
        /// </summary>
        public override void Execute(Browser browser)
        {
            // The recorded element may be a table cell. A "td" is walked up to its enclosing
            // GridTableView, and any other tag is wrapped directly as the table view.
            GridTableView gridTableView = ControlElement.TagName == "td"
                                            ? ControlElement.As<HtmlControl>().Parent<GridTableView>()
                                            : ControlElement.As<GridTableView>();
            // The values are requested by the property names "DraggedIndex" and "TargetIndex", so
            // renaming either property also means changing these strings here and in ToCode.
            gridTableView.DragDrop(BindData<int>("DraggedIndex"), BindData<int>("TargetIndex"));
        }

        /// <summary>
        /// Generates code for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            InvokeMethod(ControlName, typeof(GridTableView), true, "DragDrop", BindDataCode("DraggedIndex"), BindDataCode("TargetIndex"));
        }

        #endregion
    }
}
