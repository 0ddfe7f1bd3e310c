/*
 * Records a row selection in a grid and replays it or emits matching test code. The selection
 * takes one of three forms: a plain click on a data cell, a click on a row's select check box, or
 * a click on the header select-all check box. Each constructor fixes SelectionType and the control
 * name, and registers the wrapper type that form needs. Optional Control and Shift flags make
 * Execute hold those keys around the click, and make ToCode wrap the generated call in matching
 * KeyDown and KeyUp statements. SetReadOnlyProperties leaves Checked editable only for the two
 * check-box forms.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// The explicit contract Name and Namespace keep the serialized identity stable across class or
    /// namespace renames.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid",
        Name = "SelectingItemsAction")]
    public class SelectingItemsAction : RadControlAction
    {
        private GridItemSelectionType selectionType;
        private bool shiftKey;
        private bool ctrlKey;
        private bool isChecked;
        private int itemIndex;
        private string tableName;

        /// <summary>
        /// Plain-click form; SetReadOnlyProperties locks Checked because this form never uses it.
        /// </summary>
        public SelectingItemsAction(Element dataItem, int itemIndex, string tableName)
            : base("RadGridDataItem", dataItem)
        {
            selectionType = GridItemSelectionType.Single;
            this.itemIndex = itemIndex;
            this.tableName = tableName;
            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
        }

        /// <summary>
        /// Row check-box form; isChecked is kept for the Description wording.
        /// </summary>
        public SelectingItemsAction(Element dataItem, bool isChecked, int itemIndex, string tableName)
            : base("RadGridDataItem", dataItem)
        {
            selectionType = GridItemSelectionType.SingleCheckBox;
            this.isChecked = isChecked;
            this.itemIndex = itemIndex;
            this.tableName = tableName;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
        }

        /// <summary>
        /// Header select-all form. It targets the table header as GridTableHeader, and itemIndex
        /// stays 0 because no single row is involved.
        /// </summary>
        public SelectingItemsAction(Element gridTable, bool isChecked, string tableName)
            : base("RadGridHeader", gridTable)
        {
            selectionType = GridItemSelectionType.HeaderCheckBox;
            this.isChecked = isChecked;
            this.tableName = tableName;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        /// <summary>
        /// SErialization ctor.
        /// </summary>
        public SelectingItemsAction()
        {
        }

        #region Properties
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The action selection type.")]
        [System.ComponentModel.Category("Behavior")]
        public GridItemSelectionType SelectionType
        {
            get
            {
                return selectionType;
            }
            set
            {
                selectionType = value;
                // Runs before OnPropertyChanged, so the Checked read-only flag already matches the
                // new type when listeners react.
                SetReadOnlyProperties();
                OnPropertyChanged("SelectionType");
            }
        }

        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("Determines whether the check box causes the item selection is checked or not.")]
        [System.ComponentModel.Category("Behavior")]
        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The index of the item that is selected or unselected. Used only for description.")]
        [System.ComponentModel.Category("Behavior")]
        public int ItemIndex
        {
            get
            {
                return itemIndex;
            }
            set
            {
                itemIndex = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The Grid table view name.")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Behavior")]
        public string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        /// <summary>
        /// EmitDefaultValue = false omits the key from serialized data when it is false, and
        /// IsRequired = false lets data without it load as false. The setter raises a change only
        /// when the value actually differs.
        /// </summary>
        [DefaultValue(false)]
        [System.Runtime.Serialization.DataMember(Name = "ControlKey", IsRequired = false, EmitDefaultValue = false)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Whether to hold the control key while clicking")]
        public bool ControlKey
        {
            get
            {
                return ctrlKey;
            }
            set
            {
                if (ctrlKey != value)
                {
                    ctrlKey = value;
                    OnPropertyChanged("ControlKey");
                }
            }
        }

        [DefaultValue(false)]
        [System.Runtime.Serialization.DataMember(Name = "ShiftKey", IsRequired = false, EmitDefaultValue = false)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Whether to hold the shift key while clicking")]
        public bool ShiftKey
        {
            get
            {
                return shiftKey;
            }
            set
            {
                if (shiftKey != value)
                {
                    shiftKey = value;
                    OnPropertyChanged("ShiftKey");
                }
            }
        }
        #endregion

        #region Overrides
        protected override string Description
        {
            get
            {
                string typeStr = string.Empty;
                // A SelectionType outside these three cases leaves typeStr empty, so only the
                // table prefix remains.
                switch (SelectionType)
                {
                    case GridItemSelectionType.Single:
                        typeStr = string.Format("item '{0}' selection.", ItemIndex);
                        break;
                    case GridItemSelectionType.SingleCheckBox:
                        // Example: ItemIndex 3 with Checked true gives "check box click item '3'
                        // unselection.", and with Checked false gives "check box click item '3'
                        // selection."
                        typeStr = string.Format("check box click item '{0}' {1}selection.", ItemIndex, Checked ? "un" : string.Empty);
                        break;
                    case GridItemSelectionType.HeaderCheckBox:
                        // Example: Checked false gives "header check box click all items
                        // selecting."; Checked true inserts "un", giving "unselecting."
                        typeStr = string.Format("header check box click all items {0}selecting.", Checked ? "un" : string.Empty);
                        break;
                }
                string tableString = string.IsNullOrEmpty(TableName) ? string.Empty : "table '" + TableName + "' ";
                return tableString + typeStr;
            }
        }
        public override void Execute(Browser browser)
        {
            // Keys are pressed Control first, then Shift, before any click, so the click happens
            // while the modifiers are held.
            if (ControlKey)
            {
                ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Control);
            }
            if (ShiftKey)
            {
                ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Shift);
            }
            try
            {
                // A SelectionType outside the three cases clicks nothing, but any held keys are
                // still released in the finally block.
                switch (SelectionType)
                {
                    case GridItemSelectionType.Single:
                        GridDataCell dataCell = ControlElement.As<GridDataCell>();
                        // The plain form clicks the cell's screen rectangle with the desktop mouse
                        // instead of calling a wrapper method, using the same desktop input
                        // channel as the held keys.
                        ControlElement.OwnerBrowser.Manager.Desktop.Mouse.Click(MouseClickType.LeftClick, dataCell.GetRectangle());
                        break;
                    case GridItemSelectionType.SingleCheckBox:
                        GridDataCell gridCell = ControlElement.As<GridDataCell>();
                        // The check-box forms call ClientSelectCheckBoxClick, on GridDataCell for
                        // a row and on GridTableHeader for the header, matching the type each
                        // constructor registered.
                        gridCell.ClientSelectCheckBoxClick();
                        break;
                    case GridItemSelectionType.HeaderCheckBox:
                        GridTableHeader gridHeader = ControlElement.As<GridTableHeader>();
                        gridHeader.ClientSelectCheckBoxClick();
                        break;
                }
            }
            finally
            {
                // These KeyUp calls run even if the click throws, so the keys do not stay pressed.
                if (ControlKey)
                {
                    ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Control);
                }
                if (ShiftKey)
                {
                    ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp(Keys.Shift);
                }
            }
        }

        /// <summary>
        /// Generates code for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Control and Shift keys
            CodePropertyReferenceExpression propRef = new CodePropertyReferenceExpression(
                new CodePropertyReferenceExpression(
                    new CodePropertyReferenceExpression(
                        new CodeVariableReferenceExpression("ActiveBrowser"), "Manager"), "Desktop"), "KeyBoard");
            // propRef builds the expression ActiveBrowser.Manager.Desktop.KeyBoard and keysRef
            // refers to the Keys type, so each emitted statement reads like
            // ActiveBrowser.Manager.Desktop.KeyBoard.KeyDown(Keys.Control).
            CodeTypeReferenceExpression keysRef = new CodeTypeReferenceExpression(typeof(Keys));
            // KeyDown statements are added to TestMethod before InvokeMethod runs. Because they
            // are added as expressions, CodeStatementCollection wraps each one in an expression
            // statement.
            if (ControlKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        propRef, "KeyDown", new CodeFieldReferenceExpression(
                            keysRef, "Control")));
            }
            if (ShiftKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        propRef, "KeyDown", new CodeFieldReferenceExpression(
                            keysRef, "Shift")));
            }
            switch (SelectionType)
            {
                case GridItemSelectionType.Single:
                    // The generated code calls Click on the GridDataCell wrapper, whereas Execute
                    // clicks the cell rectangle through the desktop mouse.
                    InvokeMethod(ControlName, typeof(GridDataCell), true, "Click");
                    break;
                case GridItemSelectionType.SingleCheckBox:
                    InvokeMethod(ControlName, typeof(GridDataCell), true, "ClientSelectCheckBoxClick");
                    break;
                case GridItemSelectionType.HeaderCheckBox:
                    InvokeMethod(ControlName, typeof(GridTableHeader), true, "ClientSelectCheckBoxClick");
                    break;
            }
            // Keys are released in reverse order, Shift then Control, so the emitted presses and
            // releases nest.
            if (ShiftKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        propRef, "KeyUp", new CodeFieldReferenceExpression(
                            keysRef, "Shift")));
            }
            if (ControlKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        propRef, "KeyUp", new CodeFieldReferenceExpression(
                            keysRef, "Control")));
            }
        } 
        #endregion

        /// <summary>
        /// Checked is editable only for SingleCheckBox and HeaderCheckBox, the two forms whose
        /// Description reads it.
        /// </summary>
        private void SetReadOnlyProperties()
        {
            if (SelectionType != GridItemSelectionType.SingleCheckBox && SelectionType != GridItemSelectionType.HeaderCheckBox)
            {
                DynamicReadOnlyProperties["Checked"] = true;
            }
            else
            {
                DynamicReadOnlyProperties["Checked"] = false;
            }
        }
    }
}
