/*
 * Recorded action that drives a grid pager either to go to a page or to change its page size. The
 * constructor stores the page argument in PageNumber or PageSize, depending on the action type.
 * Execute and ToCode call the pager's parameterless GoToPage or ChangePageSize, so those two
 * numbers only shape the description text. Changing ActionType switches which of the two numbers
 * is editable, through DynamicReadOnlyProperties, and TableName only adds a prefix to the
 * description.
 */
using System;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Ability to perform advanced GridPager actions.
    /// </summary>
	[Serializable]
    [DataContract(Name = "AdvancedPagerAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class AdvancedPagerAction : RadControlAction
    {

        private GridAdvancedPagerActionType actionType;
        private int pageNum;
        private int pageSize;
        private string tableName;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public AdvancedPagerAction(Element pagerItem, GridAdvancedPagerActionType actionType, int pageArg, string gridTableName)
            : base("RadGridPager", pagerItem)
        {
            this.actionType = actionType;
            // pageArg fills only the field for the chosen type and the other field stays 0; any
            // other action type stores neither.
            switch (actionType)
            {
                case GridAdvancedPagerActionType.GoToPage:
                    this.pageNum = pageArg;
                    break;
                case GridAdvancedPagerActionType.ChangePageSize:
                    this.pageSize = pageArg;
                    break;
            }

            this.tableName = gridTableName;
            // Registers GridPager so that the element is handled as a pager control.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(GridPager));
        }

		public AdvancedPagerAction()
			: base()
        { }

        [Category("Behavior")]
        [Description("The advanced pager action type.")]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        [PrimaryProperty]
        public GridAdvancedPagerActionType ActionType
        {
            get { return this.actionType; }
            set
            {
                this.actionType = value;
                this.OnPropertyChanged("ActionType");
                // Keeps the editable page field in step with the new type; the constructor assigns
                // the field directly and does not call this.
                SetReadOnlyProperties();
            }
        }

        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The page number in case of 'GoToPage' advanced pager action type. This property is only for description.")]
        [DataMember]
        [DataDriven]
        public int PageNumber
        {
            get { return this.pageNum; }
            set
            {
                this.pageNum = value;
                this.OnPropertyChanged("PageNumber");
            }
        }

        [Category("Behavior")]
        [Description("The page size in case of 'ChangePageSize' advanced pager action type. This property is only for description.")]
        [DataMember]
        public int PageSize
        {
            get { return this.pageSize; }
            set
            {
                this.pageSize = value;
                this.OnPropertyChanged("PageSize");
            }
        }

        [Category("Behavior")]
        [Description("The Grid table view name.")]
        [ReadOnly(true)]
        [DataMember]
        public string TableName
        {
            get { return this.tableName; }
            set
            {
                this.tableName = value;
                this.OnPropertyChanged("TableName");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: GoToPage with PageNumber 3 and TableName "Orders" gives "table 'Orders'
                // go to page '3'."; a null or empty TableName drops the prefix, and an unhandled
                // type leaves only the prefix.
                string action = string.Empty;
                switch (ActionType)
                {
                    case GridAdvancedPagerActionType.GoToPage:
                        action = "go to page '" + PageNumber + "'.";
                        break;
                    case GridAdvancedPagerActionType.ChangePageSize:
                        action = "change page size to '" + PageSize + "'.";
                        break;
                }

                string tableName = string.IsNullOrEmpty(TableName) ? string.Empty : "table '" + TableName + "' ";
                return tableName + action;
            }
        }

        public override void Execute(Browser browser)
        {
            GridPager pager = ControlElement.As<GridPager>();

            // No stored number is passed, since both pager calls take no arguments; other action
            // types do nothing.
            switch (ActionType)
            {
                case GridAdvancedPagerActionType.GoToPage:
                    pager.GoToPage();
                    break;
                case GridAdvancedPagerActionType.ChangePageSize:
                    pager.ChangePageSize();
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            // The base output comes first, followed by a call on the GridPager to the method named
            // after the action type.
            base.ToCode();

            string functionName = string.Empty;
            switch (ActionType)
            {
                case GridAdvancedPagerActionType.GoToPage:
                    functionName = "GoToPage";
                    break;
                case GridAdvancedPagerActionType.ChangePageSize:
                    functionName = "ChangePageSize";
                    break;
            }

            // For an action type with no case, functionName stays empty and is still passed to
            // InvokeMethod.
            this.InvokeMethod(this.ControlName, typeof(GridPager), true, functionName);
        }

        private void SetReadOnlyProperties()
        {
            // ChangePageSize makes PageSize editable and locks PageNumber; every other type,
            // GoToPage included, does the reverse.
            if (ActionType == GridAdvancedPagerActionType.ChangePageSize)
            {
                DynamicReadOnlyProperties["PageSize"] = false;
                DynamicReadOnlyProperties["PageNumber"] = true;
            }
            else
            {
                DynamicReadOnlyProperties["PageSize"] = true;
                DynamicReadOnlyProperties["PageNumber"] = false;
            }
        }
    }
}
