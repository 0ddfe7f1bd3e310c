/*
 * Defines the enums that name grid actions and states, then the GridConstants class of grid keys,
 * id fragments and CSS class names. GridConstants sorts its strings by grid part: command item,
 * header, rows, group panel, pager, export, filtering, scrolling, multi-column headers, and two
 * mobile skin sections. Many Id values begin with an underscore. Each Css value is a single class
 * name or a space-separated list of them. Because each value is const, it is compiled into every
 * assembly that reads it, so a change reaches that assembly only after it is rebuilt.
 */
namespace Telerik.WebAii.Controls.Html
{
    #region enumeration types

    /// <summary>
    /// Values are set explicitly: GoToPage is 0 and ChangePageSize is 1.
    /// </summary>
    public enum GridAdvancedPagerActionType
    {
        GoToPage = 0,
        ChangePageSize = 1
    }

    /// <summary>
    /// None comes first, so it is 0 and is the value of a default GridColumnSortOrderType.
    /// </summary>
    public enum GridColumnSortOrderType
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// Top is 0 and Bottom is 1.
    /// </summary>
    public enum GridCommandItemLocation
    {
        Top,
        Bottom
    }

    /// <summary>
    /// Twenty members, numbered 0 to 19 in declaration order; adding a member anywhere but the end
    /// renumbers every member after it.
    /// </summary>
    public enum GridCommandItemType
    {
        AddNew,
        Refresh,
        ExportPdf,
        ExportWord,
        ExportExcel,
        ExportCsv,
        SaveChanges,
        CancelChanges,
        OpenColumnsDisplayMenu,
        AddNewMobile,
        Prev,
        Next,
        SaveChangesMobile,
        CancelChangesMobile,
        ExportMobile,
        /// <summary>
        /// The Lite export members follow ExportMobile (14), so ExportExcelLite is 15 and
        /// ExportCSVLite is 18, with Print last at 19.
        /// </summary>
        ExportExcelLite,
        ExportPDFLite,
        ExportWordLite,
        ExportCSVLite,
        Print
    }      

    /// <summary>
    /// Explicit values 0 to 5: Insert, Update and Cancel take 0 to 2 and their Lite counterparts
    /// take 3 to 5, so each Lite value is the plain one plus 3.
    /// </summary>
    public enum GridEditFormActionType
    {
        Insert = 0,
        Update = 1,
        Cancel = 2,
        InsertLite = 3,
        UpdateLite = 4,
        CancelLite = 5
    }

    /// <summary>
    /// Supported by Grid Lite and Classic
    /// </summary>
    public enum GridEditModeType
    {
        /// <summary>
        /// InForms is 0 and InLine is 1.
        /// </summary>
        InForms,
        InLine
    }

    /// <summary>
    /// Expand is 0 and Collapse is 1, both set explicitly.
    /// </summary>
    public enum GridGroupExpandCollapseActionType
    {
        Expand=0,
        Collapse=1
    }  
  
    #endregion

    #region RadGrid constants

    /// <summary>
    /// A static class of const strings only, so it cannot be instantiated and each value is fixed
    /// at compile time.
    /// </summary>
    public static class GridConstants
    {
        #region Grid keys

        #region keys from Telerik.Web.UI_Protocol
            
        //Telerik.Web.UI_Protocol.cs
        public const string GridKey                          = "RadGrid";
        public const string TableKey                         = "RadGridTable";
        public const string ColumnKey                        = "RadGridColumn";
        /// <summary>
        /// Its value, RadGridFilterItem, differs from FilterConstants.FilterKey, which is
        /// RadFilter, even though the two constants share a name.
        /// </summary>
        public const string FilterKey                        = "RadGridFilterItem";
        /// <summary>
        /// Unlike the keys around it, this value does not start with RadGrid; it carries the rg
        /// prefix of the grid's class names.
        /// </summary>
        public const string GridFilterContextMenu            = "rgFilterMenu";
        public const string ExportKey                        = "RadGridExportItem";
        public const string MobileColumnKey                  = "RadGridMobileColumnForm";
        public const string HeaderKey                        = "RadGridHeader";
        public const string DataItemKey                      = "RadGridDataItem";
        public const string DataCellKey                      = "RadGridDataCell";
        public const string GroupPanelKey                    = "RadGridGroupPanel";
        public const string GroupItemKey                     = "RadGridGroupItem";
        public const string GroupKey                         = "RadGridGroup";
        public const string PagerKey                         = "RadGridPager";
        public const string FooterKey                        = "RadGridFooter";        
        #endregion

        #region Ids
        /// <summary>
        /// Starts with an underscore, as do IdMasterTable and the group panel, delete, insert,
        /// update, cancel and pager ids below.
        /// </summary>
        public const string IdGridData                       = "_GridData";
        public const string IdMasterTable                    = "_ctl00";
                                                             
        /// <summary>
        /// The command item ids have no leading underscore; add-new has two separate ids,
        /// InitInsertButton and AddNewRecordButton.
        /// </summary>
        public const string IdCommandItemAddNew              = "InitInsertButton";
        public const string IdCommandItemAddNewRecordButton  = "AddNewRecordButton";        
        public const string IdCommandItemSaveChanges         = "SaveChangesButton";
        /// <summary>
        /// Save and cancel each have a button id and a separate icon id.
        /// </summary>
        public const string IdCommandItemSaveChangesIcon     = "SaveChangesIcon";
        public const string IdCommandItemCancelChanges       = "CancelChangesButton";
        public const string IdCommandItemCancelChangesIcon   = "CancelChangesIcon";
        public const string IdCommandItemRefresh             = "RebindGridButton";
        public const string IdCommandItemCsv                 = "ExportToCsvButton";
        public const string IdCommandItemExcel               = "ExportToExcelButton";
        public const string IdCommandItemWord                = "ExportToWordButton";
        public const string IdCommandItemPdf                 = "ExportToPdfButton";
        /// <summary>
        /// Named Css and holding a class, this print entry has no id counterpart in this group.
        /// </summary>
        public const string CssCommandItemPrint              = "rgPrint";

        public const string IdGroupPanel                     = "_GroupPanel";

        public const string IdEditButton                     = "EditButton";
        public const string IdHierarchyButton                = "_GECBtnExpandColumn";

        /// <summary>
        /// Deleting has three locators here: a button id, a column id and a class for the Lite
        /// column.
        /// </summary>
        public const string IdDeleteButton                   = "_AutoGeneratedDeleteButton";        
        public const string IdDeleteColumn                   = "_gbcDeleteColumn";
        public const string CssDeleteLiteColumnKey           = "rgDel";

        /// <summary>
        /// The select check box id sits next to the classes for a selected row and a selected cell.
        /// </summary>
        public const string IdSelectCheckBox                 = "SelectCheckBox";
        public const string CssSelectedItem                  = "rgSelectedRow";
        public const string CssSelectedCell                  = "rgSelectedCell";

        /// <summary>
        /// Insert, update and cancel each start with an underscore; GridEditFormActionType names
        /// the same three actions.
        /// </summary>
        public const string IdInsertButton                   = "_PerformInsertButton";
        public const string IdUpdateButton                   = "_UpdateButton";        
        public const string IdCancelButton                   = "_CancelButton";                
                                                             
        /// <summary>
        /// Paired by name with GridAdvancedPagerActionType: GoToPage (0) goes with IdGoToPage and
        /// ChangePageSize (1) with IdChangePageSize.
        /// </summary>
        public const string IdGoToPage                       = "_GoToPageLinkButton";
        public const string IdChangePageSize                 = "_ChangePageSizeLinkButton";
        #endregion

        #region Css Classes
        /// <summary>
        /// Holds two tokens separated by a space: RadGrid, then RadGrid_ with a trailing
        /// underscore.
        /// </summary>
        public const string CssGrid                          = "RadGrid RadGrid_";
        public const string CssMasterTable                   = "rgMasterTable";
        public const string CssDetailTable                   = "rgDetailTable";
        
        // Command Item
        public const string CssGridCommandRow                = "rgCommandRow";      
        public const string CssCommandAdd                    = "rgAdd";                                                                                                                                            
        /// <summary>
        /// CssCommandSave and CssCommandSaveMobile both hold rgSave, and CssCommandCancel and
        /// CssCommandCancelMobile both hold rgCancel, so a lookup by either name finds the same
        /// elements.
        /// </summary>
        public const string CssCommandSave                   = "rgSave";               
        public const string CssCommandSaveMobile             = "rgSave";
        /// <summary>
        /// Each mobile span value holds two classes: the shared rgIcon and a class for the specific
        /// icon.
        /// </summary>
        public const string CssCommandSaveMobileSpan         = "rgIcon rgSaveIcon";
        public const string CssCommandCancelMobileSpan       = "rgIcon rgCancelIcon";
        public const string CssCommandCancelMobile           = "rgCancel";
        /// <summary>
        /// Holds rgDone, the same value as CssMobilerFormApplyButton in the mobile filter form
        /// section.
        /// </summary>
        public const string CssApplyMobileBtn                = "rgDone";
        public const string CssCommandCancel                 = "rgCancel";
        public const string CssCommandRefresh                = "rgRefresh";                
        
        //Header
        public const string CssGridHeader                    = "rgHeader";
        /// <summary>
        /// The header column classes are resize, group and expand, followed by rgExpand and
        /// rgCollapse for mobile.
        /// </summary>
        public const string CssResizeCol                     = "rgResizeCol";                
        public const string CssGroupCol                      = "rgGroupCol";
        public const string CssExpandCol                     = "rgExpandCol";               
        /// <summary>
        /// These hold the same values as CssExpand and CssCollapse in the group panel section.
        /// </summary>
        public const string CssExpandColMobile               = "rgExpand";
        public const string CssCollapseColMobile             = "rgCollapse";

        //Rows
        public const string CssGridFilterRow                 = "rgFilterRow";
        /// <summary>
        /// rgRow and rgAltRow are separate classes, so a lookup that needs both row kinds must test
        /// for each one.
        /// </summary>
        public const string CssGridRow                       = "rgRow";                
        public const string CssGridAltRow                    = "rgAltRow";                
        public const string CssGridEditRow                   = "rgEditRow";
        public const string CssGroupHeader                   = "rgGroupHeader";                
        public const string CssGridPager                     = "rgPager";                
        public const string CssGridFooter                    = "rgFooter";                
        public const string CssGridEditForm                  = "rgEditForm";                            

        //Group Panel
        public const string CssGroupPanelItem                = "rgGroupItem";                
        /// <summary>
        /// rgSort stands alone, and rgSortAsc and rgSortDesc extend the same stem.
        /// </summary>
        public const string CssSort                          = "rgSort";                
        public const string CssSortAscending                 = "rgSortAsc";                
        public const string CssSortDescending                = "rgSortDesc";   
        /// <summary>
        /// CssMobileFilter, CssFilter and CssFilterMobileBtn all hold rgFilter; CssFilterIndicator
        /// adds rgFiltered as a second class.
        /// </summary>
        public const string CssMobileFilter                  = "rgFilter";
        public const string CssMobileFilterSpan              = "rgIcon rgFilterIcon";
        public const string CssFilter                        = "rgFilter";
        public const string CssFilterIndicator               = "rgFilter rgFiltered";
        public const string CssExpand                        = "rgExpand";
        public const string CssCollapse                      = "rgCollapse";                                
                
        //Pager
        public const string CssPagerCell                     = "rgPagerCell";
        public const string CssPageFirst                     = "rgPageFirst";                
        public const string CssPagePrevious                  = "rgPagePrev";                
        public const string CssPageNext                      = "rgPageNext";                
        public const string CssPageLast                      = "rgPageLast";                
        public const string CssWrap                          = "rgWrap";                
        public const string CssNumberPart                    = "rgNumPart";                
        public const string CssInfoPart                      = "rgInfoPart";                
        public const string CssArrayPart                     = "rgArrPart";                
        public const string CssAdvancedPart                  = "rgAdvPart";                
        public const string CssUngroupButton                 = "rgUngroup";                

        //Export
        public const string CssExportButton                  = "rgExp";
        public const string CssExportPdf                     = "rgExpPDF";
        public const string CssExportExcel                   = "rgExpXLS";
        public const string CssExportCsv                     = "rgExpCSV";
        public const string CssExportWord                    = "rgExpDOC";

        //Structure
        public const string CssCommandTable                  = "rgCommandTable";

        //Filtering
        public const string IdFilteringContextMenu           = "rfltMenu";
        public const string FilterContextMenuButtonId        = "HCFMFilterButton";
        public const string FilterContextMenuClearButtonId   = "HCFMClearFilterButton";                

        //Scrolling
        public const string CssScrollingDiv                  = "rgDataDiv";                
        public const string CssStaticHeaderDiv               = "rgHeaderDiv";                

        //Multi-column headers    
        public const string CssMultiColumnheaders            = "rgMultiHeaderRow";

        #region Standard Mobile Skin
        //Mobile FilterForm
        public const string CssMobileFilterForm              = "rgMobileMenu rgMobileFilterForm";
        public const string CssMobileFormBackButton          = "rgBack";
        public const string CssMobileFormBackButtonSpan      = "rgIcon rgBackIcon";
        public const string CssMobilerFormApplyButton        = "rgDone";
        public const string CssMobileFormApplyButtonSpan     = "rgIcon rgDoneIcon";
        public const string CssMobileFilteredColumn          = "rgFiltered rgHeader";

        //Mobile ColumnsDisplayForm
        public const string CssMobileColumnsDisplayForm      = "rgMobileMenu";
        /// <summary>
        /// This value is an id, not a class.
        /// </summary>
        public const string MobileColumnsDisplayFormID       = "ColumnsView";
        public const string CssActionButtonMenu              = "rgMenu";
        public const string CssActionButtonMenuSpan          = "rgMenuIcon";
        public const string CssColumnItemLabel               = "rgLabel rgColumnItem";

        //Mobile Edit and Insert Forms
        public const string CssMobileForm                    = "rgMobileForm";
        public const string CssOptionsIconSpan               = "rgIcon rgOptionsIcon";
        /// <summary>
        /// CssOptionsBtn and CssOpenContextMenuBtn both hold rgOptions.
        /// </summary>
        public const string CssOptionsBtn                    = "rgOptions";
        public const string CssOpenContextMenuBtn            = "rgOptions";

        //Mobile Column Form
        public const string CssGridMobileColumnForm          = "rgMobileMenu rgMobileColumnForm";       
        /// <summary>
        /// The sort buttons share rgButtonSort and differ in their second class: ascending,
        /// descending or clear.
        /// </summary>
        public const string CssSortAscMobileBtn              = "rgButtonSort rgButtonSortAsc";
        public const string CssSortDescMobileBtn             = "rgButtonSort rgButtonSortDesc";
        public const string CssClearSortingMobileBtn         = "rgButtonSort rgButtonSortClear";
        /// <summary>
        /// The group and freeze buttons use rgButton as their shared first class instead.
        /// </summary>
        public const string CssGroupByMobileBtn              = "rgButton rgButtonGroup";
        public const string CssFilterMobileBtn               = "rgFilter";
        public const string CssColumnsMobileBtn              = "rgColumns";
        public const string CssFreezeMobileBtn               = "rgButton rgFreeze";
        /// <summary>
        /// Holds rgCancel, as CssCommandCancel and CssCommandCancelMobile do.
        /// </summary>
        public const string CssCancelMobileBtn               = "rgCancel";
        public const string CssCancelMobileBtnSpan           = "rgIcon rgCancelIcon";
        public const string CssAddNewRecordMobile            = "rgAdd";
        public const string CssAddNewRecordMobileSpan        = "rgIcon rgAddIcon";
        /// <summary>
        /// These four pager classes repeat CssPageFirst, CssPagePrevious, CssPageNext and
        /// CssPageLast exactly.
        /// </summary>
        public const string CssFirstPageMobilePager          = "rgPageFirst";
        public const string CssPrevPageMobilePager           = "rgPagePrev";
        public const string CssNextPageMobilePager           = "rgPageNext";
        public const string CssLastPageMobilePager           = "rgPageLast";
        /// <summary>
        /// Frozen-column navigation uses rgPrev and rgNext buttons, each with a span that pairs
        /// rgIcon with a direction icon.
        /// </summary>
        public const string CssPrevFrozenColumnsButton       = "rgPrev";
        public const string CssNextFrozenColumnsButton       = "rgNext";
        public const string CssNextFrozenColumnsButtonSpan   = "rgIcon rgNextIcon";
        public const string CssPrevFrozenColumnsButtonSpan   = "rgIcon rgPrevIcon";        
        #endregion

        #region Lite Mobile Skin & Grid Lite Features

        /// <summary>
        /// Joins rgMobileMenu with rgMobileEditForm; MobileEditFormkey is a key string, not a
        /// class.
        /// </summary>
        public const string CssMobileEditForm                = "rgMobileMenu rgMobileEditForm";
        public const string MobileEditFormkey                = "MobileEditForm";
        /// <summary>
        /// The group panel row class and its collapse and expand classes.
        /// </summary>
        public const string GroupPanelRowMobile              = "rgGroupPanelRow";
        public const string GroupPanelCollapse               = "rgGroupPanelCollapse";
        public const string GroupPanelExpand                 = "rgGroupPanelExpand";
        /// <summary>
        /// Two classes, rgHeader and rgGroupCol; the group column class also appears alone as
        /// CssGroupCol.
        /// </summary>
        public const string CssExpandAllButtonMobile         = "rgHeader rgGroupCol";
        public const string CssExportMobile                  = "rgExport";
        public const string CssExportMobileSpan              = "rgIcon rgExportIcon";
        public const string CssMobileExportForm              = "rgMobileMenu rgMobileExportForm";
        /// <summary>
        /// Each per-format export span holds rgButton and rgColumnItem plus one format class.
        /// </summary>
        public const string CssMobileExportToWordButtonSpan  = "rgButton rgColumnItem rgWordExport";
        public const string CssMobileExportToCsvButtonSpan   = "rgButton rgColumnItem rgCsvExport";
        public const string CssMobileExportToExcelButtonSpan = "rgButton rgColumnItem rgExcelExport";
        /// <summary>
        /// Two classes, rgIcon and rgSort; the second equals CssSort.
        /// </summary>
        public const string CssSortSpanLite                  = "rgIcon rgSort";
        public const string CssMobileExportToPdfButtonSpan   = "rgButton rgColumnItem rgPdfExport";
        public const string CssUnGroupSpanLite               = "rgIcon rgUngroupIcon";
        /// <summary>
        /// rgHeader together with rgExpandCol, which is the value of CssExpandCol.
        /// </summary>
        public const string CssExpandAllLevelsButton         = "rgHeader rgExpandCol";
        /// <summary>
        /// The batch undo-delete button class and the two classes of its icon span.
        /// </summary>
        public const string CssUndoDeleteButton              = "rgBatchUndoDeleteButton";
        public const string CssUndoDeleteButtonSpan          = "rgIcon rgBatchUndoDeleteIcon";
        #endregion

        #endregion
        #endregion
    }

    #endregion  
}
