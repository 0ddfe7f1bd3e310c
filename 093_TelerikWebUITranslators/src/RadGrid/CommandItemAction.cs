/*
 * Replays a grid command as a recorded step against a grid table view. The command type comes from
 * the constructor or the CommandType property and is serialized with the step. Execute converts
 * the target element to a table view control and invokes CommandAction with that type. ToCode
 * emits the same call into generated test code after the base code.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
#region Namespaces
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;

#endregion

    /// <summary>
    /// This class allows you to perform RadGrid command item actions ('Add new record', 'Refresh'...)
    /// </summary>
    [Serializable]
    [DataContract(Name = "CommandItemAction")]
    public class CommandItemAction : RadControlAction
    {
        private GridCommandItemType commandType;

        public CommandItemAction(Element gridTable, GridCommandItemType commandType)
            : base(gridTable)
        {
            this.commandType = commandType;
            // Registers the table view type under the step's control name, so generated code
            // treats the target as a RadGridTableViewHtmlControl.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridTableViewHtmlControl));
        }

        public CommandItemAction() { }

        #region Properties

        [Category("Behavior")]
        [Description("The GridCommandItem command type.")]
        [DataMember]
        public GridCommandItemType CommandType
        {
            get { return commandType; }
            set
            {
                commandType = value;
                OnPropertyChanged("CommandType");
            }
        }

        protected override string Description
        {
            get { return string.Format("command item action -> '{0}'", commandType.ToString()); }
        }

        #endregion

        

        public override void Execute(Browser browser)
        {
            RadGridTableViewHtmlControl controlElement = ControlElement.As<RadGridTableViewHtmlControl>();
            // The command runs at once on the live page; nothing in this method waits or verifies
            // afterwards.
            controlElement.CommandAction(CommandType);
        }



        public override void ToCode()
        {
            base.ToCode();
            // Emits CommandAction on the table view with CommandType as its argument, matching
            // what Execute does.
            InvokeMethod(ControlName, typeof(RadGridTableViewHtmlControl), true, "CommandAction", CommandType);
        }
    }
}
