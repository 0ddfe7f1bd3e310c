/*
 * Records and replays opening or closing a RadComboBox drop-down. The constructor stores the
 * chosen action type and maps the control name to RadComboBoxHtmlControl. Execute checks the
 * drop-down's current visibility first, and ToCode emits a call to ShowDropDown or HideDropDown.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
	[System.Serializable]
	[DataContract(Name = "DropDownToggleAction")]
	public class DropDownToggleAction : RadControlAction
	{
		private DropDownToggleActionType actionType;

		public DropDownToggleAction(Element comboBox, DropDownToggleActionType actionType) : 
			base(comboBox)
		{
			this.actionType = actionType;

			this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadComboBoxHtmlControl));
		}

        public DropDownToggleAction()
        {
        } 

		[DataMember]
		[Category("Behavior")]
		[Description( "The action type of the drop down.")]
		public DropDownToggleActionType ActionType
		{
			get { return this.actionType; }
			set 
			{ 
				this.actionType = value;
                OnPropertyChanged("ActionType");
			}
		}

		protected override string Description
		{
			get
			{
                return string.Format("drop down action -> '{0}'", this.ActionType.ToString());
			}
		}

		public override void Execute(Browser browser)
		{
			RadComboBoxHtmlControl combo = this.ControlElement.As<RadComboBoxHtmlControl>();
			// Acts only when a change is needed, so Open on a drop-down that is already visible,
			// or Close on a hidden one, does nothing.
			if ((this.ActionType == DropDownToggleActionType.Open) && !combo.DropDownVisible)
			{
				combo.ShowDropDown();
			}
			else if ((this.ActionType == DropDownToggleActionType.Close) && combo.DropDownVisible)
			{
				combo.HideDropDown();
			}
		}
		public override void ToCode()
		{
			base.ToCode();
			// The generated code calls the method without the visibility check that Execute makes,
			// and any action type other than Open maps to HideDropDown.
			string methodName = (this.ActionType == DropDownToggleActionType.Open) ? "ShowDropDown" : "HideDropDown";
			this.InvokeMethod(ControlName, typeof(RadComboBoxHtmlControl), true, methodName);
		}
	}
}
