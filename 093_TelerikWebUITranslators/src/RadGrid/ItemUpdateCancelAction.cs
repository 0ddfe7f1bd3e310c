/*
 * Records and replays the update or cancel of an item being edited in a RadGrid. The constructor
 * works out the action from the clicked button's id and picks the control type from the edit mode:
 * the edit form wrapper for InForms, the data cell wrapper otherwise. Execute and ToCode both call
 * UpdateCancelEditedItem on that wrapper with the stored action type.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
	[System.Serializable]
	[DataContract(Name = "ItemUpdateCancelAction")]
	public class ItemUpdateCancelAction : RadControlAction
	{
		private GridEditMode editMode;
		private GridUpdateCancelActionType type;
		private int index;

		public ItemUpdateCancelAction(Element dataTable, GridEditMode editMode, string inputButtonId, int itemIndex):
			base("RadGridDataItem", dataTable)
		{
			// An id ending in _CancelButton, compared ordinally and case-sensitively, gives
			// CancelEdited, and any other id gives UpdateEdited. A null id throws here.
			this.type = inputButtonId.EndsWith("_CancelButton", System.StringComparison.Ordinal) ?
						GridUpdateCancelActionType.CancelEdited:
						GridUpdateCancelActionType.UpdateEdited;
			this.index = itemIndex;

			this.editMode = editMode;

            // The registered type must agree with the wrapper type that Execute and ToCode use for
            // the same edit mode.
            TargetsCustomControlTypes.Add(ControlName, editMode == GridEditMode.InForms ? typeof(RadGridEditFormHtmlControl) : typeof(RadGridDataCellHtmlControl));
		}

        public ItemUpdateCancelAction()
        { }

		[DataMember(Name = "EditMode")]
		[Category("Behavior")]
		[Description("The edit mode.")]
		[ReadOnly(true)]
		public GridEditMode EditMode
		{
			get { return this.editMode; }
			set
			{
				this.editMode = value;
                OnPropertyChanged("EditMode");
			}
		}
		
		[DataMember(Name = "ActionType")]
		[Category("Behavior")]
		[Description("The action type.")]
		public GridUpdateCancelActionType ActionType
		{
			get { return this.type; }
			set
			{
				this.type = value;
                OnPropertyChanged("ActionType");
			}
		}

		[DataMember(Name = "ItemIndex")]
		[Category("Behavior")]
		[Description("The item index.")]
		[DataDriven]
		[ReadOnly(true)]
		public int ItemIndex
		{
			get { return this.index; }
			set
			{
				this.index = value;
                OnPropertyChanged("ItemIndex");
			}
		}

		protected override string Description
		{
			get
			{
                // Gives text such as "InLine mode edited item '3' 'CancelEdited' action."
                return string.Format("{0} mode edited item '{1}' '{2}' action.", this.EditMode.ToString(), this.ItemIndex, this.ActionType.ToString());
			}
		}
		public override void Execute(Browser browser)
		{
			// Only InForms and InLine have cases, so any other edit mode does nothing here.
			switch (this.EditMode)
			{
				case GridEditMode.InForms:
					RadGridEditFormHtmlControl editForm = this.ControlElement.As<RadGridEditFormHtmlControl>();
					editForm.UpdateCancelEditedItem(this.ActionType);
					break;
				case GridEditMode.InLine:
					RadGridDataCellHtmlControl dataCell = this.ControlElement.As<RadGridDataCellHtmlControl>();
					dataCell.UpdateCancelEditedItem(this.ActionType);
					break;
			}
		}
		public override void ToCode()
		{
			base.ToCode();
			InvokeMethod(ControlName, (this.EditMode == GridEditMode.InForms) ? typeof(RadGridEditFormHtmlControl) : typeof(RadGridDataCellHtmlControl), true, "UpdateCancelEditedItem", this.ActionType);
		}
	}
}
