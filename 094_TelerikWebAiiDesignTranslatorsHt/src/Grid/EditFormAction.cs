/*
 * Replays an insert, update or cancel on a grid item that is being edited. The constructor records
 * the edit mode, action type, item index and table name, and registers either GridEditForm or
 * GridDataCell as the control type depending on the mode. Execute branches first on edit mode and
 * then on action type to call Insert, Update or Cancel on the matching wrapper. ToCode maps the
 * action type to a method name and picks the wrapper type by the same InForms test. Item index and
 * table name feed only the Description text.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// The serialized contract name differs from the class name. Stored steps are matched by this
    /// name, so it has to stay as it is even if the class is renamed.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(
        Name = "ItemUpdateCancelAction",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
    )]
    public class EditFormAction : RadControlAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFormAction"/> class.
        /// </summary>
        /// <param name="dataTable">The element.</param>
        /// <param name="editMode">The edit mode.</param>
        /// <param name="actionType">Type of the action.</param>
        public EditFormAction(Element dataTable, 
                                GridEditModeType editMode,                                
                                GridEditFormActionType actionType,
                                int itemIndex,
                                string tableName)
            : base("RadGridDataItem", dataTable)
        {
            // Values are stored without checks. A null or empty table name only drops the table
            // prefix from the description.
            this.editMode = editMode;
            this.type = actionType;
            this.index = itemIndex;
            this.tableName = tableName;

            // InForms mode acts on an edit form; every other mode acts on a data cell, and ToCode
            // uses the same choice of type.
            TargetsCustomControlTypes.Add(ControlName, (editMode == GridEditModeType.InForms ? typeof(GridEditForm) : typeof(GridDataCell)));
        }

        public EditFormAction() :
            base()
        {            
        }

        /// <summary>
        /// EditMode drives the control type chosen at construction and the branch taken in Execute
        /// and ToCode. The setter itself does not touch the type registered in the constructor.
        /// </summary>
        GridEditModeType editMode;

        /// <summary>
        /// ReadOnly(true) makes the property read-only in property grids, but code and
        /// deserialization can still set it through the setter.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="EditMode")]        
        [Category("Behavior")]
        [Description("The edit mode.")]
        [ReadOnly(true)]
        public GridEditModeType EditMode
        {
            get { return editMode; }
            set
            {
                this.editMode = value;
                this.OnPropertyChanged("EditMode");
            }
        }

        private GridEditFormActionType type;

        [Category("Behavior")]
        [Description("The action type.")]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ActionType")]        
        public GridEditFormActionType ActionType
        {
            get { return type; }
            set
            {
                this.type = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        private int index;

        [Category("Behavior")]
        [Description("The item index. Used only for description.")]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ItemIndex")]        
        [PrimaryProperty()]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                this.index = value;
                this.OnPropertyChanged("ItemIndex");
            }
        }


        /// <summary>
        /// Like EditMode, it is shown read-only in property grids yet can still be set from code.
        /// </summary>
        string tableName;
        [Category("Behavior")]
        [Description("The parent Grid table view name.")]
        [ReadOnly(true)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string TableName
        {
            get { return tableName; }
            set
            {
                this.tableName = value;
                this.OnPropertyChanged("TableName");
            }
        }

        /// <summary>
        /// The description of the action
        /// </summary>
        protected override string Description
        {
            get
            {
                // Example: table "Orders", mode InForms, item 3 and action Update give "table
                // 'Orders' 'InForms' mode item '3' 'Update' action.". With a null or empty table
                // name the text starts at the mode.
                string tableDesc = string.IsNullOrEmpty(this.TableName) ? string.Empty : string.Format("table '{0}' ", this.TableName);
                string desc = string.Format("'{0}' mode item '{1}' '{2}' action.", this.EditMode.ToString(), this.ItemIndex,this.ActionType.ToString());
                
                return tableDesc + desc;
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            // Edit modes other than InForms and InLine fall through and do nothing at replay.
            switch (this.EditMode)
            {
                case GridEditModeType.InForms:
                    // The element is treated as an edit form here. Insert, Update and Cancel each
                    // map to the form method of the same name, and any other action type does
                    // nothing.
                    GridEditForm form = ControlElement.As<GridEditForm>();
                    switch (this.ActionType)
                    {
                        case GridEditFormActionType.Insert:
                            form.Insert();
                            break;
                        case GridEditFormActionType.Update:
                            form.Update();
                            break;
                        case GridEditFormActionType.Cancel:
                            form.Cancel();
                            break;
                        default:
                            break;
                    }
                    break;
                // A data cell has no Insert, so an Insert action in InLine mode does nothing
                // here.
                case GridEditModeType.InLine:
                    // Here the element is treated as a data cell, which matches the type the
                    // constructor registered for modes other than InForms.
                    GridDataCell cell = ControlElement.As<GridDataCell>();

                    switch (this.ActionType)
                    {
                        case GridEditFormActionType.Update:
                            cell.Update();
                            break;
                        case GridEditFormActionType.Cancel:
                            cell.Cancel();
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // This local hides the type field for the rest of the method, so the action is read
            // through the ActionType property instead. It stays empty when ActionType is none of
            // the three listed values, and InvokeMethod then receives that empty name.
            string type = string.Empty;

            switch (this.ActionType)
            {
                case GridEditFormActionType.Insert:
                    type = "Insert";
                    break;
                case GridEditFormActionType.Update:
                    type = "Update";
                    break;
                case GridEditFormActionType.Cancel:
                    type = "Cancel";
                    break;
                default:
                    break;
            }


            // Any mode other than InForms maps to GridDataCell here, even modes that Execute
            // ignores, so generated code can act where replay does not.
            Type typ = (this.EditMode == GridEditModeType.InForms) ? typeof(GridEditForm) : typeof(GridDataCell);
            // Only the method name is passed, with no arguments, matching the argument-less calls
            // made in Execute.
            InvokeMethod(ControlName, typ, true, type);
        }
    }
}
