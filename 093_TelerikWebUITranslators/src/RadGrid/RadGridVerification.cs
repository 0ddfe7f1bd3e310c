/*
 * Gathers the grid's quick tasks, verification descriptors and group-header translator used to
 * record and replay checks on grid controls. Each quick task's Initialize reads a current value
 * from the live control, and its GetTask wraps that value in a matching descriptor. Each
 * descriptor keeps its expected values in serialized properties. Its Verify compares them with the
 * control and throws a VerificationException on a mismatch, and its ToCode writes an equivalent
 * check. The descriptors derive from an is / is-not base, so IsOrIsNot selects either equality or
 * inequality, or serves as the expected boolean. The translator turns clicks on expand or collapse
 * cells of group header rows into recorded group actions.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadGrid
{
    #region Page Size
    /// <summary>
    /// A Quick Task to create a <see cref="PageSizeVerificationDescriptor"/>
    /// </summary>
    public class PageSizeQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Page size captured in Initialize; the display message and GetTask both read it, so
        /// Initialize must run before either.
        /// </summary>
        private int size;

        protected override String DisplayMessage
        {
            get { return String.Format("page size is '{0}'.", size); }
        }

        public override bool Initialize(Element currentElement)
        {
            // The currentElement is the RadGridTable because we only support
            // verification from RadGridTable.
            //
            base.Initialize(currentElement, "RadGridTable");

            // Reads ControlElement, which the base Initialize has just set, rather than
            // currentElement.
            RadGridTableViewHtmlControl control = ControlElement.As<RadGridTableViewHtmlControl>();
            size = control.PageSize;

            // Reports success for any page size, zero included.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PageSizeVerificationDescriptor(ControlElement, this.size);
        }
    }
    #endregion

    #region Column Index
    /// <summary>
    /// A Quick Task to create a <see cref="ColumnIndexVerificationDescriptor"/>
    /// </summary>
    public class ColumnIndexQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Column index captured from the header cell in Initialize and handed to the descriptor by
        /// GetTask.
        /// </summary>
        private int index;

        protected override String DisplayMessage
        {
            get { return String.Format("column index is '{0}'.", index); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridColumn");

            // Unlike the page-size task, this reads currentElement directly, viewed as a grid
            // header cell.
            RadGridHeaderCellHtmlControl control = currentElement.As<RadGridHeaderCellHtmlControl>();
            index = control.ColumnIndex;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs ControlElement from the base Initialize with the index captured above.
            return new ColumnIndexVerificationDescriptor(ControlElement, this.index);
        }
    }
    #endregion

    #region TableCellContentVerificationDescriptor
    /// <summary>
    /// Defines a verification descriptor which compare the row cell content.
    /// </summary>
    [System.Serializable, DataContract(Name="TableCellContentVerificationDescriptor")]
    public class TableCellContentVerificationDescriptor 
               : IsOrIsNotVerificationDescriptor
    {   
        /// <summary>
        /// Expected cell text. The C# string comparison in Verify is exact: ordinal and
        /// case-sensitive.
        /// </summary>
        private string content;
        /// <summary>
        /// The row and cell indexes only appear in the description and failure name; Verify locates
        /// nothing by them and checks ControlElement itself.
        /// </summary>
        private int rowIndex;
        private int cellIndex;

        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="tableCell"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellIndex"></param>
        /// <param name="content"></param>
        public TableCellContentVerificationDescriptor(Element tableCell, int rowIndex, int cellIndex, string content)
                    : base("RadGridDataCell", tableCell)
        {
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.content = content;

            // Maps the control name to the data cell control type so the element can be viewed as
            // a grid cell.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }

        public TableCellContentVerificationDescriptor()
                    : base()
        {
            // Registers the same mapping as the full constructor, so an instance made by this
            // default constructor has it as well.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataCellHtmlControl));
        }  
        #endregion

        #region Design-time Properties

        /// <summary>
        /// ReadOnly keeps the property grid from editing the coordinates, while the setter still
        /// works from code and data binding.
        /// </summary>
        [DataMember(Name="RowIndex")]
        [Description("The table cell row index.")]
        [ReadOnly(true)]
        [DataDriven, Category("Behavior")]
        public int RowIndex
        {
            get { return rowIndex; }
            set 
            {
                rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }

        [DataMember(Name="CellIndex")]
        [Description("The table cell index in its row.")]
        [ReadOnly(true)]
        [DataDriven, Category("Behavior")]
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
        /// The only coordinate-free value a user is meant to edit; it is data-driven, so test data
        /// can supply the expected text.
        /// </summary>
        [DataMember(Name="CellContent")]
        [Description("The table cell content.")]
        [DataDriven, Category("Behavior")]
        public string CellContent
        {
            get { return content; }
            set 
            {
                content = value;
                OnPropertyChanged("CellContent");
            }
        }
        #endregion

        protected override String Description
        {
            get
            {
                // Example: row 2, cell 1, Is and content Total give "cell [2,1] content is
                // 'Total'.".
                return string.Format("cell [{0},{1}] content {2} '{3}'.", 
                                        this.RowIndex, this.CellIndex, 
                                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                        this.CellContent);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TableCellContentQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridDataCellHtmlControl gridCell = ControlElement.As<RadGridDataCellHtmlControl>();

            string actualContent = gridCell.CellContent;

            // Exact match only: a trailing space or a different case fails under Is and passes
            // under IsNot. A null expected value equals only a null actual value.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && CellContent != actualContent) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && CellContent == actualContent))
            {
                string verifName = string.Format("RadGridDataCell: cell [{0},{1}] content verification failed", RowIndex, CellIndex);
                // Under IsNot the expected text is "not " plus the content, for example "not
                // Total".
                string expectedContent = IsOrIsNot == SimpleBooleanLogic.Is ? CellContent : "not " + CellContent;
                throw new VerificationException(targetBrowser, this,
                                                    verifName,
                                                    expectedContent,
                                                    actualContent);
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Builds the same coordinate-bearing failure name as Verify, so generated code reports
            // failures identically.
            string verifName = string.Format("RadGridDataCell: cell [{0},{1}] content verification failed", RowIndex, CellIndex);
            ToCode(verifName, typeof(RadGridDataCellHtmlControl),
                     "CellContent",
                     CellContent,
                      IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
    #endregion

    #region TableFilterItemVisibleVerificationDescriptor
    /// <summary>
    /// Checks whether a grid table's filter item is visible. The expected boolean has no field of
    /// its own and lives in IsOrIsNot: Is means visible.
    /// </summary>
    [System.Serializable, DataContract(Name="TableFilterItemVisibleVerificationDescriptor")]
    public class TableFilterItemVisibleVerificationDescriptor 
               : IsOrIsNotVerificationDescriptor
    {   
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="gridTable"></param>
        /// <param name="isVisible"></param>
        public TableFilterItemVisibleVerificationDescriptor(Element gridTable, bool isVisible)
                    : base("RadGridTable", gridTable)
        {
            // Example: true maps to Is and false to IsNot, so a recording of a hidden filter item
            // expects "is not visible".
            base.IsOrIsNot = (isVisible) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridTableViewHtmlControl));
        }

        public TableFilterItemVisibleVerificationDescriptor()
                    : base()
        {
        }
        #endregion

        protected override String Description
        {
            get
            {
                // The only variable part is is / is not, because visibility is the whole check.
                return string.Format("filter item {0} visible.",
                                                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TableFilterItemVisibleQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridTableViewHtmlControl gridTable = ControlElement.As<RadGridTableViewHtmlControl>();
            
            // A plain boolean match. Either direction of mismatch throws, with "True" or "False"
            // as the expected and actual texts.
            bool expectedIsVisible = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool actualIsVisible = gridTable.IsFilterItemVisible;

            if (expectedIsVisible != actualIsVisible)
            {
                string verifName = "RadGridTable: filter item visibility verification failed";

                throw new VerificationException(targetBrowser, this,
                                                    verifName,
                                                    expectedIsVisible.ToString(),
                                                    actualIsVisible.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string verifName = "RadGridTable: filter item visibility verification failed";
            // Only the property name and the IsOrIsNot boolean are passed; unlike the value checks
            // there is no separate expected value.
            ToCode(verifName, typeof(RadGridTableViewHtmlControl),
                     "IsFilterItemVisible",
                      IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
    #endregion

    #region GridDataItemStateVerificationDescriptor
    /// <summary>
    /// Defines a verification descriptor which compares the data item state.
    /// </summary>
    [System.Serializable, DataContract(Name="GridDataItemStateVerificationDescriptor")]
    [RuleEditor("Grid DataItem State", typeof(DataItemStateVerificationRuleEditor))]   
    public class GridDataItemStateVerificationDescriptor 
               : IsOrIsNotVerificationDescriptor
    {   
        /// <summary>
        /// Item index, used only in the description and failure name; Verify checks ControlElement.
        /// </summary>
        private int index;
        /// <summary>
        /// Chooses which boolean property of the data item Verify reads and which property name
        /// ToCode emits.
        /// </summary>
        private GridDataItemStateType state;

        #region Constructors

        public GridDataItemStateVerificationDescriptor(Element gridItem, int itemIndex, GridDataItemStateType state, bool stateValue)
                    : base("RadGridDataItem", gridItem)
        {
            this.index = itemIndex;
            this.state = state;

            // stateValue is not stored on its own: true becomes Is and false becomes IsNot, and
            // Verify reads it back as the expected boolean.
            base.IsOrIsNot = (stateValue) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataItemHtmlControl));
        }

        public GridDataItemStateVerificationDescriptor()
                    : base()
        {
            // Registers the control type mapping for instances made by this default constructor as
            // well.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataItemHtmlControl));
        }  
        #endregion

        #region Design-time Properties
        [DataMember(Name="ItemIndex")]
        [Description("The data item index.")]
        [ReadOnly(true)]
        [DataDriven, Category("Behavior")]
        public int ItemIndex
        {
            get { return index; }
            set 
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        [DataMember(Name="DataItemState")]
        [Description("The item state value.")]
        [Category("Behavior")]
        public GridDataItemStateType DataItemState
        {
            get { return state; }
            set 
            {
                state = value;
                OnPropertyChanged("DataItemState");
            }
        }
        #endregion


        protected override String Description
        {
            get
            {
                // Edited is rendered as "in edit mode"; the other states print their enum name.
                // Example: "item '4' is not 'Selected'.".
                string sState = (DataItemState == GridDataItemStateType.Edited) ? "in edit mode" : 
                                    DataItemState.ToString();

                return string.Format("item '{0}' {1} '{2}'.",
                                                    ItemIndex,
                                                    (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                                                    sState);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers three quick tasks: selected, expanded and edited state.
            return new IQuickTask[] { 
                                        new GridDataItemSelectedQuickTask(), 
                                        new GridDataItemExpandedQuickTask(),
                                        new GridDataItemEditedQuickTask()
                                    };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridDataItemHtmlControl gridCell = ControlElement.As<RadGridDataItemHtmlControl>();

            // Starts false, so a state that no case below matches is compared as false.
            bool actualStateValue = false;

            switch(DataItemState)
            {
                case GridDataItemStateType.Selected:
                    actualStateValue = gridCell.Selected;
                    break;

                case GridDataItemStateType.Expanded:
                    actualStateValue = gridCell.Expanded;
                    break;

                case GridDataItemStateType.Edited:
                    actualStateValue = gridCell.Edited;
                    break;

                case GridDataItemStateType.Visible:
                    actualStateValue = gridCell.Visible;
                    break;
            }

            // Example: state Expanded, Is, and an item that is collapsed give expected true and
            // actual false, so the check throws.
            bool expectedStateValue = (IsOrIsNot == SimpleBooleanLogic.Is);

            if (expectedStateValue != actualStateValue)
            {
                // The failure name carries the item index and state name, for example "data item 4
                // state 'Edited' verification failed!".
                string verificationName = string.Format("RadGridDataItem: data item {0} state '{1}' verification failed!", ItemIndex, DataItemState.ToString());

                throw new VerificationException(targetBrowser, this, verificationName,
                                                    expectedStateValue.ToString(),
                                                    actualStateValue.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string verifName = string.Format("RadGridDataItem: data item {0} state '{1}' verification failed!", ItemIndex, DataItemState.ToString());
            
            // The state's enum name is passed as the property name, so each checked state must
            // share its name with a boolean property of the data item control, as Selected,
            // Expanded, Edited and Visible do.
            ToCode(verifName, typeof(RadGridDataItemHtmlControl), 
                                                    DataItemState.ToString(),
                                                    (IsOrIsNot == SimpleBooleanLogic.Is));
        }
    }
    #endregion

    #region GridGroupHeaderTranslator
    /// <summary>
    /// Locates group header rows under a grid table view and records clicks on their expand or
    /// collapse cells as group actions. No verification types are offered beyond those listed in
    /// GetVerifications.
    /// </summary>
    public class GridGroupHeaderTranslator : RadControlLocator, IActionTranslator,
                                             IVerificationProvider
    {
        /// <summary>
        /// Locator array built on the first read of Locators and cached afterwards.
        /// </summary>
        FindParam[] findParams;

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(GridTableViewTranslator) };	}
        }

        public override FindParam[] Locators
        {
            get
            {
                if (findParams == null)
                {
                    // The =~ form matches a tr whose class only contains GroupHeader_, unlike the
                    // exact class= patterns used by other locators.
                    FindParam param1 = new FindParam(new string[] {
                                                                  string.Format("class=~{0}", "GroupHeader_")});
                    param1.TagName = "tr";

                    findParams = new FindParam[] { param1 };
                }

                return findParams;
            }
        }

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // Any command other than a click returns false and leaves the descriptor null.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                Element element = command.Element;
                GroupExpandCollapseActionType actionType;
                if (IsExpandCollapseButton(element, out actionType))
                {
                    // The group name is taken from the text of the cell next to the clicked
                    // button cell, so it depends on that element layout. The call throws if
                    // the sibling is missing.
                    string groupName = element.GetNextSibling().InnerText;
                    // The recorded action keeps the header row, the group name and whether the
                    // click expands or collapses.
                    recordedDescriptor = new GroupExpandCollapseAction(translatorLocatorElement, groupName, actionType);

                    return true;
                }
            }

            return false;
        }

        public System.Type[] GetVerifications()
        {
            return new System.Type[] {
                                     typeof(GroupExpandedVerificationDescriptor),
                                     typeof(GroupHeaderTextIsOrIsNotVerificationDescriptor),
                                     typeof(GroupHeaderTextComparisonVerificationDescriptor)
                                     };
        }

        #region Helper methods

        /// <summary>
        /// Accepts only a TD whose whole class value is exactly rgExpand or rgCollapse; a cell with
        /// any extra class is not recognized. actionType defaults to Expand and is meaningful only
        /// when the method returns true.
        /// </summary>
        internal static bool IsExpandCollapseButton(Element element, out GroupExpandCollapseActionType actionType)
        {
            var cssClass = element.GetAttributeValueOrEmpty("class");
            actionType = GroupExpandCollapseActionType.Expand;

            if (element.ElementType == ElementType.TD)
            {
                if (cssClass.Equals("rgExpand") || cssClass.Equals("rgCollapse"))
                {
                    // Example: class rgCollapse yields Collapse; class rgExpand yields Expand.
                    actionType = cssClass.Equals("rgExpand") ?
                          GroupExpandCollapseActionType.Expand :
                          GroupExpandCollapseActionType.Collapse;

                    return true;
                }
            }

            return false;
        }

        #endregion
    }


    #endregion
}
