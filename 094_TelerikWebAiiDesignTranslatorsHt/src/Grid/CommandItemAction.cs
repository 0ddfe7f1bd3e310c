/*
 * Replays a command item action on a grid table view. The constructor stores a command type and a
 * location and registers GridTableView as the control type. Execute wraps the stored element as a
 * GridTableView and passes both values to its CommandItemAction method, and ToCode emits the same
 * call with the same two arguments. Both values are serialized data members, so a step loaded from
 * storage replays with whatever was saved.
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
        Name = "CommandItemAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class CommandItemAction : RadControlAction
    {
        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="gridTable"></param>        
        public CommandItemAction(Element gridTable,
                                    GridCommandItemType commandType,
                                    GridCommandItemLocation location)
            : base(gridTable)
        {
            // The element given to the base constructor is the table itself, with no leading name
            // string. The two enum values kept here are what Execute later hands to that table.
            this.commandItemType = commandType;
            this.location = location;

            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        public CommandItemAction()
            : base()
        {            
        }

        /// <summary>
        /// Declared after the constructors. Like location, it holds the enum's default (zero) value
        /// until a constructor or setter assigns it.
        /// </summary>
        GridCommandItemType commandItemType;

        /// <summary>
        /// The action command
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]        
        [Category("Behavior")]
        [Description("The GridCommandItem command type.")]
        public GridCommandItemType CommandItemType
        {
            get { return commandItemType; }
            set
            {
                this.commandItemType = value;
                this.OnPropertyChanged("CommandItemType");
            }
        }

        private GridCommandItemLocation location;

        /// <summary>
        /// Defines the location of the CommandItem in the Telerik RadGrid control 
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]           
        [Category("Behavior")]
        [Description("The Grid CommandItem location.")]
        public GridCommandItemLocation CommandItemLocation
        {
            get { return location; }
            set
            {
                this.location = value;
                this.OnPropertyChanged("CommandItemLocation");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // Only the command type appears in the text, so two steps that differ only in
                // location read the same.
                return string.Format("command item action -> '{0}'", this.commandItemType.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            GridTableView gridTable = this.ControlElement.As<GridTableView>();
            gridTable.CommandItemAction(CommandItemType, CommandItemLocation);
        }

        public override void ToCode()
        {
            base.ToCode();
            // The two enum values follow the method name as extra arguments, in the same order
            // that Execute passes them.
            InvokeMethod(ControlName, typeof(GridTableView), true, "CommandItemAction", CommandItemType, CommandItemLocation);
        }
    }
}
