namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Static class that contains the all TreeList constants.
    /// </summary>
    public static class TreeListConstants
    {
        /// <summary>
        /// The string to use in RadTreeList.GetControl method to retrieve instance of RadTreeList
        /// </summary>
        public const string TreeListKey = "RadTreeList";

        #region Css

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTreeList = @"RadTreeList RadTreeList_";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTreeListResizeToolTip = @"TreeListToolTip TreeListToolTip_";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCollapseButton = @"rtlCollapse";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLiteCollapseButton = @"rtlCollapse";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssExpandButton = @"rtlExpand";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLiteExpandButton = @"rtlExpand";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLiteExpandCollapseButton = @"~rtlActionButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTreeListItem = @"rtl";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssFirstCell = @"rtlCF";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssPager = @"rtlPager";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCurrentPage = @"rtlCurrentPage";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssPageFirst = @"rtlPageFirst";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLitePageFirst = @"rtlActionButton rtlPageFirst";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssPagePrevious = @"rtlPagePrev";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLitePagePrevious = @"rtlActionButton rtlPagePrev";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssPageNext = @"rtlPageNext";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLitePageNext = @"rtlActionButton rtlPageNext";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLastPage = @"rtlPageLast";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssLiteLastPage = @"rtlActionButton rtlPageLast";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNumericPartDiv = @"rtlNumPart";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSortAscending = @"rtlSortAsc";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSortDescending = @"rtlSortDesc";

        /// <summary>
        /// Class for LinkButtons and LinkButton like <div> - used for page change and expand/collapse operations.
        /// </summary>
        public const string IdChangePageSize = @"_ChangePageSizeLinkButton";

        /// <summary>
        /// CSS Class for LinkButtons and LinkButton like <div> - used for page change and expand/collapse operations.
        /// </summary>
        public const string IdExpandCollapseButton = @"_ExpandCollapseButton";

        /// <summary>
        /// Class for LinkButtons and LinkButton like <div> - used for page change and expand/collapse operations.
        /// </summary>
        public const string IdGoToPage = @"_GoToPageLinkButton";

        /// <summary>
        /// CSS Class.
        /// </summary>
        public const string CssAdvancedPart = @"rtlAdvPart";

        /// <summary>
        /// CSS Class.
        /// </summary>
        public const string CssPagerCell = @"rtlPagerCell";

        /// <summary>
        /// CSS Class.
        /// </summary>
        public const string CssSliderPagerLabel = @"rtlPagerLabel";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssHeaderRow = @"rtlHeader";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssSort = @"rtlSort";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssWrap = @"rtlWrap";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssArrPart = @"rtlArrPart";
    
        #endregion

        #region Data Items/Cells/Headers/Footers

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListDataCell
        /// </summary>
        public const string DataCellKey = @"TreeListDataCell";

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListDataItem
        /// </summary>
        public const string DataItemKey = @"TreeListDataItem";

        /// <summary>
        /// ID of most check boxes of TreeList
        /// </summary>
        public const string IdSelectCheckBox = @"_columnSelectCheckBox";

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListDataCell
        /// </summary>
        public const string HeaderKey = @"RadTreeListHeader";

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListColumn
        /// </summary>
        public const string ColumnKey = @"TreeListColumn";

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListPager
        /// </summary>
        public const string PagerKey = @"RadTreeListPager";

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListFooter
        /// </summary>
        public const string FooterKey = @"TreeListFooter";
        #endregion

        #region Edit and Insert

        /// <summary>
        /// CSS class of the editing progress item.
        /// </summary>
        public const string CssEditedItem = @"rtlREdit";

        /// <summary>
        /// CSS class to edit a LinkButton.
        /// </summary>
        public const string IdEditButton = @"EditButton";

        /// <summary>
        /// CSS class to edit a LinkButton.
        /// </summary>
        public const string IdEditComamndButton = "EditCommand";

        /// <summary>
        /// CSS class to delete a LinkButton.
        /// </summary>
        public const string IdDeleteButton = @"DeleteButton";

        /// <summary>
        /// CSS class to delete a LinkButton.
        /// </summary>
        public const string IdDeleteCommandColumn = @"DeleteCommandColumn";

        /// <summary>
        /// String id for the update LinkButton.
        /// </summary>
        public const string IdInsertButton = @"InsertButton";

        /// <summary>
        /// String CSS class prefix of the edit form.
        /// </summary>
        public const string CssEditForm = @"rtlEditForm";

        /// <summary>
        /// String id for the update LinkButton.
        /// </summary>
        public const string IdUpdateButton = @"UpdateButton";

        /// <summary>
        /// String id for the cancel LinkButton.
        /// </summary>
        public const string IdCancelButton = @"CancelButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssInsertButton = @"rtlAdd";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTreeListFooter = @"Footer";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssTreeListCommandItem = @"rtlCommandCell";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssScrolling = @"rtlDataDiv";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssStaticHeaderDiv = @"rtlScroller";
        #endregion       

        #region Mobile

        /// <summary>
        /// CSS class of the mobile TreeList Command form.
        /// </summary>
        public const string CssMobileCommandForm = @"rtlCommand";

        /// <summary>
        /// CSS class for cancel button in mobile TreeList Command form.
        /// </summary>
        public const string CssCancelMobileBtn = @"rtlCancel";

        /// <summary>
        /// CSS class for apply button in mobile TreeList Command form.
        /// </summary>
        public const string CssApplyMobileBtn = @"rtlDone";

        /// <summary>
        /// CSS class for span of the apply button in mobile TreeList Command form.
        /// </summary>
        public const string CssApplyMobileBtnSpan = @"rtlIcon rtlDoneIcon";

        /// <summary>
        /// CSS class for span of the cancel button in mobile TreeList Command form.
        /// </summary>
        public const string CssMobileFormCancelButtonSpan = @"rtlIcon rtlCancelIcon";

        /// <summary>
        /// String Key to get mobile TreeList command form.
        /// </summary>
        public const string MobileCommandFormkey = @"MobileCommandForm";

        /// <summary>
        /// String Key to get mobile TreeList Command form.
        /// </summary>
        public const string TreeListCommandItemKey = @"TreeListCommandItem";

        /// <summary>
        /// CSS class for the mobile TreeList Display Columns form.
        /// </summary>
        public const string CssMobileColumnsDisplayForm = @"rtlMobileForm";

        /// <summary>
        /// CSS class for back button of the mobile TreeList Display Columns form.
        /// </summary>
        public const string CssMobileFormBackButton = @"rtlBack";

        /// <summary>
        /// CSS class for span of the back button of the mobile TreeList Display Columns form.
        /// </summary>
        public const string CssMobileFormBackButtonSpan = @"rtlIcon rtlBackIcon";

        /// <summary>
        /// CSS class for the order button of the mobile TreeList Display Columns form.
        /// </summary>
        public const string CssMobileFormColumnsOrderButton = @"rtlMenu";

        /// <summary>
        /// CSS class for span of the order button of the mobile TreeList Display Columns form.
        /// </summary>
        public const string CssMobileFormColumnsOrderButtonSpan = @"rtlIcon rtlMenuIcon";
       
        /// <summary>
        /// CSS class for label of column item in mobile form.
        /// </summary>
        public const string CssColumnItemLabel = @"rtlLabel rtlColumnItem";

        /// <summary>
        /// Constant ID of the element holding the mobile TreeList Display Columns form.
        /// </summary>
        public const string MobileColumnsDisplayFormID = "ColumnsView";
       #endregion

        #region Commands Export
        
        /// <summary>
        /// ID of link button for Excel export
        /// </summary>
        public const string IdCommandItemExcel = @"ExcelButton";

        /// <summary>
        /// ID of link button for Pdf export
        /// </summary>
        public const string IdCommandItemPdf = @"PdfButton";

        /// <summary>
        /// ID of link button for Word export
        /// </summary>
        public const string IdCommandItemWord = @"WordButton";

        /// <summary>
        /// The string to use in TreeListDataCell.GetControl method to retrieve instance of TreeListCommandItem
        /// </summary>
        public const string IdCommandExportKey = @"ExportTo";

        /// <summary>
        /// CSS Class of command items's export bar
        /// </summary>
        public const string CssCommandExport = @"rtlExport";

        #endregion
    }
}
