/*
 * Records a RadEditor mode command step under the fixed control name RadEditorModeCommand. The
 * stored RadEditorAction decides what Execute does, and Description shows it as text.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
	[System.Serializable]
	[DataContract(Name = "EditorModeCommandAction")]
	public class EditorModeCommandAction : RadControlAction
	{
		private RadEditorAction currentAction;

		public EditorModeCommandAction(Element editorCommand, RadEditorAction currentAct):
            base("RadEditorModeCommand", editorCommand)
		{
			currentAction = currentAct;
		}

		public EditorModeCommandAction()
        {
		}
	
		[DataMember]
		[Description( "The RadEditor Command Action type.")]
		public RadEditorAction CurrentAction
		{
			get { return currentAction; }
			set 
			{
				currentAction = value;
                OnPropertyChanged("CurrentAction");	
			}
		}
	
		protected override string Description
		{
			get
			{
                return string.Format("Action -> '{0}'", currentAction.ToString());                          
			}
		}
			 
		public override void Execute(Browser browser)
		{
			// Wraps the recorded element as a RadEditorModeCommandHtmlControl before the action is
			// chosen.
			RadEditorModeCommandHtmlControl radEditor = ControlElement.As<RadEditorModeCommandHtmlControl>() ; 
			RadEditorAction action = currentAction;

			
			// Only ChangeMode has a case, and it clicks the command element. Any other action
			// value makes Execute return without doing anything.
			switch (action)
			{
				case RadEditorAction.ChangeMode :
					radEditor.Click();				
					break;	
			}
		}
	}
}
