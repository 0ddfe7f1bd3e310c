/*
 * Recorded action that expands or collapses one RadGrid group header, either by running it against
 * the live control or by emitting equivalent code. GroupName only labels the step, while
 * ActionType chooses the call in both Execute and ToCode. The element constructor names the
 * control "RadGridGroup" and registers RadGridGroupHeaderHtmlControl under that name, so
 * ControlElement can be read as a group header.
 */
using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Execution;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
	#region GroupExpandCollapseAction
	[Serializable]
    [DataContract(Name="GroupExpandCollapseAction")]
	public class GroupExpandCollapseAction : RadControlAction
	{
        #region Constructors
        /// <summary>
        /// The parameterless form leaves both fields at their defaults and registers no control
        /// type.
        /// </summary>
        public GroupExpandCollapseAction() { }
		public GroupExpandCollapseAction(Element groupHeader, string groupName, GroupExpandCollapseActionType actionType)
			: base("RadGridGroup", groupHeader)
		{
			// Init members:
            this.groupName = groupName;
			this.actionType = actionType;
			TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupHeaderHtmlControl));
		}
        #endregion

        #region Properties
        /// <summary>
        /// Marked read-only for designers while still data driven.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        [Description("The group name of the group to expanded/collapsed.")]
        public string GroupName
        {
            get { return groupName; }
            set
            {
                groupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [Description("Determines whether the action is 'Expand' or 'Collapse'.")]
        public GroupExpandCollapseActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            // Example: Collapse with group "Country" gives: Collapse group 'Country'.
            get { return string.Format("{0} group '{1}'", this.ActionType.ToString(), this.GroupName); }
        }

        #endregion
        #region Public Methods
        public override void Execute(Browser browser)
		{
			RadGridGroupHeaderHtmlControl group = this.ControlElement.As<RadGridGroupHeaderHtmlControl>();
            switch (this.ActionType)
            {
                case GroupExpandCollapseActionType.Expand: group.Expand();
                    break;
                case GroupExpandCollapseActionType.Collapse: group.Collapse();
                    break;
                // Any other ActionType value leaves the group untouched.
                default: return;
            }      
		}

		public override void ToCode()
		{
			// NOTE: this function must be called first.
			base.ToCode();

            // Method names match the RadGridGroupHeaderHtmlControl calls that Execute makes for
            // the same ActionType.
            string methodName = string.Empty;
            switch (ActionType)
            {
                case GroupExpandCollapseActionType.Expand: methodName = "Expand";
                    break;
                case GroupExpandCollapseActionType.Collapse: methodName = "Collapse";
                    break;
            }
			// The generated code calls the chosen method on the element under ControlName, typed
			// as RadGridGroupHeaderHtmlControl, mirroring Execute.
			InvokeMethod(ControlName, typeof(RadGridGroupHeaderHtmlControl), true, methodName);
		}
		#endregion

        #region Private Members and Properties
        private string groupName;
        private GroupExpandCollapseActionType actionType;
        #endregion
	}
	#endregion
}
