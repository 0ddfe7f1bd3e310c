/*
 * Replays expanding or collapsing one group in a grouped grid. The constructor stores the group
 * name and the action type and registers GridGroupHeader. Execute wraps the element as a
 * GridGroupHeader and calls Expand or Collapse according to the action type, and ToCode maps the
 * same action type to the matching method name. The group name feeds only the Description text, so
 * the group that is toggled comes from the recorded header element.
 */
using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls;
using Telerik.WebAii.Controls.Html;
using System.Windows.Forms;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "GroupExpandCollapseAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class GroupExpandCollapseAction : RadControlAction
    {
        string groupName;
        /// <summary>
        /// This value decides between the two calls in both Execute and ToCode, so the two switches
        /// must be kept in step when an enum member is added.
        /// </summary>
        GridGroupExpandCollapseActionType actionType;

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="groupHeader"></param>
        public GroupExpandCollapseAction(Element groupHeader, string groupName, GridGroupExpandCollapseActionType actionType)
            : base("RadGridGroup", groupHeader)
        {
            // Stored without checks, so a null group name shows as '' in the description.
            this.groupName = groupName;
            this.actionType = actionType;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }

        public GroupExpandCollapseAction() :
            base()
        {            
        }

        /// <summary>
        /// The name of the group to expanded/collapsed. Used only for description.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The name of the group to expanded/collapsed. Used only for description.")]
        public string GroupName
        {
            get { return groupName; }
            set
            {
                this.groupName = value;
                this.OnPropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// Determines whether the action is 'Expand' or 'Collapse'.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("Determines whether the action is 'Expand' or 'Collapse'.")]
        public GridGroupExpandCollapseActionType ActionType
        {
            get { return actionType; }
            set
            {
                this.actionType = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // The enum's member name leads the text, so Collapse with group "Country: USA"
                // gives "Collapse group 'Country: USA'".
                return string.Format("{0} group '{1}'", this.ActionType.ToString(), this.GroupName);
            }
        }

        public override void Execute(Browser browser)
        {
            GridGroupHeader groupHeader = this.ControlElement.As<GridGroupHeader>();

            // An action type other than Expand or Collapse makes no call, and the method returns
            // normally without touching the grid.
            switch (this.ActionType)
            {
                case GridGroupExpandCollapseActionType.Expand:
                    groupHeader.Expand();
                    break;
                case GridGroupExpandCollapseActionType.Collapse:
                    groupHeader.Collapse();
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Starts empty and stays empty for any action type other than the two handled, and
            // that empty name is then what InvokeMethod gets.
            string type = string.Empty;

            switch (this.ActionType)
            {
                case GridGroupExpandCollapseActionType.Expand:
                    type = "Expand";
                    break;
                case GridGroupExpandCollapseActionType.Collapse:
                    type = "Collapse";
                    break;
                default:
                    break;
            }

            // Besides the control name and type, only the method name is passed, because Expand
            // and Collapse take no arguments in Execute.
            InvokeMethod(ControlName, typeof(GridGroupHeader), true, type);
        }
    }
}
