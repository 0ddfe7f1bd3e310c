/*
 * Records and replays a mouse click that selects either one grid data cell or a whole column
 * through its header, with Control and Shift optionally held during the click. One constructor
 * stores a row and cell index for a data cell, the other stores a column unique name for a header,
 * and SelectionType then decides which of those fields Description reads and which branch Execute
 * and ToCode take. Execute performs the click live on the desktop, while ToCode appends matching
 * statements to the generated test method: key presses, then the click, then key releases. Every
 * property setter raises OnPropertyChanged with its own name.
 */
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;
    using System.Drawing;
    using System.CodeDom;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using System.ComponentModel;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Translation;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Provides a translation for selecting Grid cells descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SelectingCellsAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class SelectingCellsAction : RadControlAction
    {        
        /// <summary>
        /// Initializes a new instance of SelectingCellsAction class.
        /// </summary>
        /// <param name="dataCell">The data cell element.</param>
        /// <param name="rowIndex">The cell row index in its table.</param>
        /// <param name="cellIndex">The cell index in its row.</param>
        /// <param name="tableName">The Grid table view name.</param>
        /// <param name="selectionType">Cell selection type</param>
        public SelectingCellsAction(Element dataCell, int rowIndex,
            int cellIndex, string tableName, GridCellSelectionType selectionType)
            : base("RadGridDataCell", dataCell)
        {
            // The data-cell path fills rowIndex and cellIndex and leaves columnUniqueName null;
            // for a Single selection, Description reads only the two indexes.
            this.selectionType = selectionType;
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.tableName = tableName;

            // Pairs the control name given to the base ("RadGridDataCell") with GridDataCell, the
            // type that Execute converts to and ToCode names in the Single branch.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
        }

        /// <summary>
        /// Initializes a new instance of SelectingCellsAction class.
        /// </summary>
        /// <param name="dataCell">The data cell element.</param>
        /// <param name="columnUniqueName">The GridColumn UniqueName</param>
        /// <param name="tableName">The Grid table view name.</param>
        /// <param name="selectionType">Cell selection type</param>
        public SelectingCellsAction(Element dataCell, string columnUniqueName, string tableName,
            GridCellSelectionType selectionType)
            : base("RadGridHeader", dataCell)
        {
            // The header path stores a column unique name instead of indexes, so rowIndex and
            // cellIndex keep their default of 0 for this kind of step.
            this.selectionType = selectionType;
            this.columnUniqueName = columnUniqueName;
            this.tableName = tableName;

            // GridTableHeader is the type that Execute converts to and ToCode names in the Column
            // branch.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableHeader));
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SelectingCellsAction"/> class.
        /// </summary>
        public SelectingCellsAction()
        {   
        }

        #region Properties

        /// <summary>
        /// Gets or sets the action selection type.
        /// </summary>
        [Category("Behavior")]
        [Description(
            "The action selection type.")]
        [ReadOnly(true)]
        [DataMember]
        public GridCellSelectionType SelectionType
        {
            // SelectionType picks the branch in Description, Execute and ToCode; a value other
            // than Single or Column gives an empty selection part in the description and performs
            // or generates no click, although any modifier keys are still pressed and released.
            get { return selectionType; }
            set
            {
                selectionType = value;
                OnPropertyChanged("SelectionType");
            }
        }

        /// <summary>
        /// Gets or sets the cell row index.
        /// </summary>
        [Category("Behavior")]
        [Description("The table cell row index.")]
        [ReadOnly(true)]
        [DataMember(Name = "RowIndex")]
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }

        /// <summary>
        /// Gets or sets the cell index.
        /// </summary>
        [Category("Behavior")]
        [Description("The table cell index in its row.")]
        [ReadOnly(true)]
        [DataMember(Name = "CellIndex")]
        public int CellIndex
        {
            get { return cellIndex; }
            set
            {
                cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }

        /// <summary>
        /// Gets or sets the Grid table view name.
        /// </summary>
        [Category("Behavior")]
        [Description("The Grid table view name.")]
        [ReadOnly(true)]
        [DataMember]
        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        /// <summary>
        /// Gets or sets the GridColumn UniqueName.
        /// </summary>
        [Category("Behavior")]
        [Description("The GridColumn UniqueName.")]
        [ReadOnly(true)]
        [DataMember]
        public string ColumnUniqueName
        {
            get { return columnUniqueName; }
            set
            {
                columnUniqueName = value;
                OnPropertyChanged("ColumnUniqueName");
            }
        }

        /// <summary>
        /// Gets or sets whether to hold the control key while clicking
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to hold the control key while clicking")]
        [DataMember(Name = "ControlKey", IsRequired = false, EmitDefaultValue = false)]
        [DefaultValue(false)]
        public bool ControlKey
        {
            get
            {
                return ctrlKey;
            }
            set
            {
                // Unlike the index and name setters, which raise OnPropertyChanged on every
                // assignment, the key flags raise it only when the value actually changes.
                if (ctrlKey != value)
                {
                    ctrlKey = value;
                    OnPropertyChanged("ControlKey");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to hold the shift key while clicking
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to hold the shift key while clicking")]
        [DataMember(Name = "ShiftKey", IsRequired = false, EmitDefaultValue = false)]
        [DefaultValue(false)]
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


        /// <summary>
        /// Gets the action description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // sType stays empty when SelectionType matches neither case. Example: Single with
                // row 3, cell 1 and TableName "Orders" gives "table 'Orders' cell '[3,1]'
                // selection."; Column with unique name "Price" and no table name gives "column
                // 'Price' selection.".
                string sType = string.Empty;
                switch (SelectionType)
                {
                    case GridCellSelectionType.Single:
                        sType = string.Format("cell '[{0},{1}]' selection.", RowIndex, CellIndex);
                        break;
                    case GridCellSelectionType.Column:
                        sType = string.Format("column '{0}' selection.", ColumnUniqueName);
                        break;
                }
                // A null or empty TableName drops the table prefix entirely, so no "table ''" text
                // ever appears.
                string tableName =
                    string.IsNullOrEmpty(TableName) ? string.Empty : "table '" + TableName + "' ";
                return tableName + sType;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the translated cell selecting command.
        /// </summary>
        /// <param name="browser">The target browser.</param>
        public override void Execute(Browser browser)
        {
            // Modifiers are pressed in the order Control, then Shift, before the try block, so
            // once both are down, a click that throws still reaches the finally that releases
            // them.
            if (ControlKey)
            {
                ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown((Keys.Control));
            }

            if (ShiftKey)
            {
                ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyDown((Keys.Shift));
            }

            try
            {
                switch (SelectionType)
                {
                    case GridCellSelectionType.Single:
                        // The element is converted to GridDataCell only inside this branch, so a
                        // Column step never needs its target to be a data cell.
                        GridDataCell cell = ControlElement.As<GridDataCell>();

                        // The left click is aimed at the cell's screen rectangle as returned by
                        // GetRectangle, using the desktop mouse rather than a DOM event.
                        ControlElement.OwnerBrowser.Manager.Desktop.Mouse.Click(
                            MouseClickType.LeftClick,
                            cell.GetRectangle());
                        break;
                    case GridCellSelectionType.Column:
                        GridTableHeader header = ControlElement.As<GridTableHeader>();

                        // The point is offset (-10, 10) from the header rectangle's top-right
                        // corner, so the click lands inside the header close to its right edge
                        // rather than at its center.
                        ControlElement.OwnerBrowser.Manager.Desktop.Mouse.Click(
                            MouseClickType.LeftClick,
                            ArtOfTest.WebAii.Win32.Mouse.CalculateOffset(header.GetRectangle(),
                            new Point(-10, 10),
                            OffsetReference.TopRightCorner));
                        break;
                }
            }
            finally
            {
                // Keys are released after the switch whichever branch ran, including when no branch
                // matched or the click threw. Control is released before Shift here.
                if (ControlKey)
                {
                    ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp((Keys.Control));
                }

                if (ShiftKey)
                {
                    ControlElement.OwnerBrowser.Manager.Desktop.KeyBoard.KeyUp((Keys.Shift));
                }
            }
        }

        /// <summary>
        /// Generates code for the cell selecting action.
        /// </summary>
        public override void ToCode()
        {
            // Base generation runs first, so every statement appended below follows whatever it
            // has already added to TestMethod.
            base.ToCode();

            // Builds the expression ActiveBrowser.Manager.Desktop.KeyBoard once and reuses it for
            // all KeyDown and KeyUp statements; the generated test must therefore have a variable
            // named ActiveBrowser in scope.
            CodePropertyReferenceExpression keyBoard =
                new CodePropertyReferenceExpression(
                     new CodePropertyReferenceExpression(
                        new CodePropertyReferenceExpression(
                            new CodeVariableReferenceExpression("ActiveBrowser"),
                            "Manager"),
                        "Desktop"),
                    "KeyBoard");

            // Keys.Control and Keys.Shift are emitted as field references on the
            // System.Windows.Forms.Keys type, so the generated code uses the same keys that
            // Execute presses.
            CodeTypeReferenceExpression keysType = new CodeTypeReferenceExpression(typeof(Keys));

            if (ControlKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        keyBoard,
                        "KeyDown",
                        new CodeFieldReferenceExpression(keysType, "Control")));
            }

            // In generated code the press order matches Execute: Control, then Shift.
            if (ShiftKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        keyBoard,
                        "KeyDown",
                        new CodeFieldReferenceExpression(keysType, "Shift")));
            }

            switch (SelectionType)
            {
                case GridCellSelectionType.Single:
                    // The generated click on a data cell is a plain left click through MouseClick,
                    // mirroring Execute's Single branch.
                    InvokeMethod(
                        ControlName,
                        typeof(GridDataCell),
                        true,
                        "MouseClick",
                        MouseClickType.LeftClick);
                    break;
                case GridCellSelectionType.Column:
                    // The extra arguments -10, 10 and TopRightCorner reproduce the same header
                    // offset that Execute computes with CalculateOffset.
                    InvokeMethod(
                        ControlName,
                        typeof(GridTableHeader),
                        true,
                        "MouseClick",
                        MouseClickType.LeftClick,
                        -10,
                        10,
                        OffsetReference.TopRightCorner);
                    break;
            }

            // Generated code releases the keys in reverse press order, Shift before Control, which
            // differs from the Control-then-Shift release order in Execute's finally block.
            if (ShiftKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        keyBoard,
                        "KeyUp",
                        new CodeFieldReferenceExpression(keysType, "Shift")));
            }

            if (ControlKey)
            {
                TestMethod.Statements.Add(
                    new CodeMethodInvokeExpression(
                        keyBoard,
                        "KeyUp",
                        new CodeFieldReferenceExpression(keysType, "Control")));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// These fields back the serialized properties; columnUniqueName matters only for Column
        /// steps, and rowIndex with cellIndex only for Single steps.
        /// </summary>
        private GridCellSelectionType selectionType;
        /// <summary>
        /// shiftKey and ctrlKey default to false, matching the DefaultValue attributes, and
        /// EmitDefaultValue = false leaves them out of serialized output when unset.
        /// </summary>
        private bool shiftKey;
        private bool ctrlKey;
        private int rowIndex;
        private int cellIndex;
        private string columnUniqueName;
        private string tableName;

        #endregion
    }
}
