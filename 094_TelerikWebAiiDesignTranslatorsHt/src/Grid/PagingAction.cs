/*
 * Records a grid pager interaction and replays it or emits it as test code. The interaction is one
 * of first, previous, next, last, a block of previous or next pages, or a specific page number.
 * One constructor takes a navigation type, and the other fixes the type to PageNumber and stores
 * the page. ActionType drives three parallel switches in Description, Execute and ToCode, which
 * must stay in step when the enum grows. SetReadOnlyProperties keeps PageNumber editable in the
 * property grid only while ActionType is PageNumber.
 */
using System;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// The explicit contract Name and Namespace keep serialized actions loadable if the class or
    /// its CLR namespace is renamed.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid",
        Name = "PagingAction")]
    public class PagingAction : RadControlAction
    {
        private GridPagingActionType pagingType;
        /// <summary>
        /// Only meaningful when pagingType is PageNumber; the navigation-button constructor never
        /// sets it, so it stays 0 there.
        /// </summary>
        private int pageNum;
        private string tableName;

        /// <summary>
        /// Used for the fixed navigation buttons; SetReadOnlyProperties then locks PageNumber
        /// because the type here is not PageNumber.
        /// </summary>
        public PagingAction(Element pagerItem, GridPagingActionType pagingType, string tableName)
            : base("RadGridPager", pagerItem)
        {
            this.pagingType = pagingType;
            this.tableName = tableName;
            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        /// <summary>
        /// Used when a numbered page link is clicked. ActionType is set to PageNumber, so Execute
        /// and ToCode route to LoadPage with the stored number.
        /// </summary>
        public PagingAction(Element pagerItem, int pageNumber, string gridTableName)
            : base("RadGridPager", pagerItem)
        {
            pagingType = GridPagingActionType.PageNumber;
            this.pageNum = pageNumber;
            this.tableName = gridTableName;
            TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        public PagingAction()
        {
        }

        #region Properties
        /// <summary>
        /// RefreshProperties.All makes the property grid reread every property after a change, so
        /// the read-only flag that SetReadOnlyProperties puts on PageNumber shows up at once.
        /// </summary>
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The paging action type.")]
        [System.ComponentModel.Category("Behavior")]
        public GridPagingActionType ActionType
        {
            get
            {
                return pagingType;
            }
            set
            {
                pagingType = value;
                // Updated before OnPropertyChanged, so listeners notified of the change already
                // see PageNumber's new read-only state.
                SetReadOnlyProperties();
                OnPropertyChanged("ActionType");
            }
        }

        [ArtOfTest.Common.Design.Extensibility.PrimaryProperty]
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The page number that causes the action in case of GridPagingActionType.PageNumber action.")]
        [System.ComponentModel.Category("Behavior")]
        public int PageNumber
        {
            get
            {
                return pageNum;
            }
            set
            {
                pageNum = value;
                OnPropertyChanged("PageNumber");
            }
        }

        /// <summary>
        /// ReadOnly(true) blocks editing in the property grid; the value comes from the constructor
        /// or from deserialization.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.Description("The Grid table view name.")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Behavior")]
        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get
            {
                string typeString = string.Empty;
                switch (ActionType)
                {
                    case GridPagingActionType.FirstPage:
                        typeString = "load first page.";
                        break;
                    case GridPagingActionType.PreviousPages:
                        typeString = "load previous pages.";
                        break;
                    case GridPagingActionType.PreviousPage:
                        typeString = "load previous page.";
                        break;
                    case GridPagingActionType.NextPage:
                        typeString = "load next page.";
                        break;
                    case GridPagingActionType.LastPage:
                        typeString = "load last page.";
                        break;
                    case GridPagingActionType.NextPages:
                        typeString = "load next pages.";
                        break;
                    case GridPagingActionType.PageNumber:
                        // Example: ActionType PageNumber, pageNum 4 and TableName "Orders" give
                        // "table 'Orders' load page '4'."; an enum value missing from this switch
                        // leaves only the table prefix.
                        typeString = "load page '" + pageNum + "'.";
                        break;
                }
                string tableNameString = string.IsNullOrEmpty(TableName) ? string.Empty : "table '" + TableName + "' ";
                return tableNameString + typeString;
            }
        }
        public override void Execute(Browser browser)
        {
            GridPager gridPager = ControlElement.As<GridPager>();
            // Each case calls the GridPager method with the same name ToCode emits for that type;
            // a value outside these seven cases does nothing.
            switch (ActionType)
            {
                case GridPagingActionType.FirstPage:
                    gridPager.LoadFirstPage();
                    break;
                case GridPagingActionType.PreviousPages:
                    gridPager.LoadPreviousPages();
                    break;
                case GridPagingActionType.PreviousPage:
                    gridPager.LoadPreviousPage();
                    break;
                case GridPagingActionType.NextPage:
                    gridPager.LoadNextPage();
                    break;
                case GridPagingActionType.NextPages:
                    gridPager.LoadNextPages();
                    break;
                case GridPagingActionType.LastPage:
                    gridPager.LoadLastPage();
                    break;
                case GridPagingActionType.PageNumber:
                    gridPager.LoadPage(PageNumber);
                    break;
            }
        }

        /// <summary>
        /// Generate code for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            GridPagingActionType type = ActionType;
            switch (type)
            {
                case GridPagingActionType.FirstPage:
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadFirstPage");
                    break;
                case GridPagingActionType.PreviousPages:
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadPreviousPages");
                    break;
                case GridPagingActionType.PreviousPage:
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadPreviousPage");
                    break;
                case GridPagingActionType.NextPage:
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadNextPage");
                    break;
                case GridPagingActionType.NextPages:
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadNextPages");
                    break;
                case GridPagingActionType.LastPage:
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadLastPage");
                    break;
                case GridPagingActionType.PageNumber:
                    // PageNumber is handed to InvokeMethod as the single argument of the emitted
                    // LoadPage call.
                    InvokeMethod(ControlName, typeof(GridPager), true, "LoadPage", PageNumber);
                    break;
            }
        } 

        #endregion

        /// <summary>
        /// Marks PageNumber read-only for every type except PageNumber, the only type whose Execute
        /// path reads it.
        /// </summary>
        private void SetReadOnlyProperties()
        {
            if (ActionType != GridPagingActionType.PageNumber)
            {
                DynamicReadOnlyProperties["PageNumber"] = true;
            }
            else
            {
                DynamicReadOnlyProperties["PageNumber"] = false;
            }
        }
    }
}
