/*
 * Represents one recorded paging step on a grid pager. It stores which kind of paging to perform
 * and, for the page-number kind, the target page. Execute replays the step live by wrapping the
 * control element as a pager control and calling the matching load method. ToCode instead emits a
 * call to the matching click method by name. Both switch on ActionType, so a kind handled in one
 * should be handled in the other. Setting ActionType through its property also marks PageNumber
 * read-only for every kind except the page-number one.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadGrid
{
    #region PagingAction class
    [DataContract(Name="PagingAction")]
    [Serializable]
    public class PagingAction : RadControlAction
    {

        /// <summary>
        /// The paging kind that both Execute and ToCode switch on.
        /// </summary>
        GridPagingActionType pagingType;
        /// <summary>
        /// Only consulted when pagingType is PageNumber; for the other kinds it stays at its
        /// default 0 unless set through PageNumber.
        /// </summary>
        int pageNum;

        /// <summary>
        /// Builds an action of any kind against the grid's table element. The kind is stored before
        /// SetReadOnlyProperties runs because that method reads it. The pager control type is then
        /// registered under ControlName.
        /// </summary>
        public PagingAction(Element gridTable, GridPagingActionType pagingType)
            : base("RadGridPager", gridTable)
        {
            this.pagingType = pagingType;
            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadGridPagerHtmlControl));

        }

        /// <summary>
        /// Shortcut for a jump to a given page: the kind is fixed to PageNumber and the number is
        /// stored directly. For example, pageNumber 3 gives the Description "load page '3'." and a
        /// LoadPage(3) call on Execute.
        /// </summary>
        public PagingAction(Element gridTable, int pageNumber)
            : base("RadGridPager", gridTable)
        {
            this.pagingType = GridPagingActionType.PageNumber;
            this.pageNum = pageNumber;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadGridPagerHtmlControl));
        }

        /// <summary>
        /// Leaves both fields at their defaults and registers no control type.
        /// </summary>
        public PagingAction() { }

        [DataMember]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The paging action type.")]
        public GridPagingActionType ActionType
        {
            get
            {
                return pagingType;
            }
            set
            {
                // The new kind must be stored before SetReadOnlyProperties reads ActionType, and
                // the notification comes last so listeners see the updated read-only flag.
                this.pagingType = value;
                SetReadOnlyProperties();
                OnPropertyChanged("ActionType");
            }
        }

        [Description("The page number that causes the action in case of GridPagingActionType.PageNumber action.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        public int PageNumber
        {
            get
            {
                return pageNum;
            }
            set
            {
                this.pageNum = value;
                OnPropertyChanged("PageNumber");
            }
        }

        protected override string Description
        {
            get
            {
                // Picks the step text by kind; for example, NextPages gives "load next pages.",
                // and an enum value not listed gives an empty string.
                switch (ActionType)
                {
                    case GridPagingActionType.PageNumber:
                        return "load page '" + this.pageNum + "'.";
                    case GridPagingActionType.NextPage:
                        return "load next page.";
                    case GridPagingActionType.PreviousPage:
                        return "load previous page.";
                    case GridPagingActionType.NextPages:
                        return "load next pages.";
                    case GridPagingActionType.PreviousPages:
                        return "load previous pages.";
                    default :
                        return string.Empty;
                }
            }
        }

        public override void Execute( Browser browser )
        {
            // The stored element is wrapped as a pager control, and exactly one load method is
            // called per kind; a kind not in the switch does nothing.
            var ctrl = ControlElement.As<RadGridPagerHtmlControl>( );
            switch (ActionType)
            {
                case GridPagingActionType.NextPage:
                    ctrl.LoadNextPage();
                    break;
                case GridPagingActionType.PreviousPage:
                    ctrl.LoadPreviousPage();
                    break;
                case GridPagingActionType.NextPages:
                    ctrl.LoadNextPages();
                    break;
                case GridPagingActionType.PreviousPages:
                    ctrl.LoadPreviousPages();
                    break;
                case GridPagingActionType.PageNumber:
                    ctrl.LoadPage(this.PageNumber);
                    break;
            }
        }

        public override void ToCode()
        {
            // The base output comes first, then a single method call on the pager control is
            // emitted by method name.
            base.ToCode();

            GridPagingActionType actionType = this.ActionType;
            switch (actionType)
            {
                case GridPagingActionType.NextPage:
                    InvokeMethod(
                        ControlName,
                        typeof(RadGridPagerHtmlControl), // Type of the HtmlControl object
                        true,
                         "NextPageClick"
                        );
                    break;
                case GridPagingActionType.PreviousPage:
                    InvokeMethod(
                        ControlName,
                        typeof(RadGridPagerHtmlControl), // Type of the HtmlControl object
                        true,
                         "PreviousPageClick"
                        );
                    break;
                case GridPagingActionType.NextPages:
                    InvokeMethod(
                        ControlName,
                        typeof(RadGridPagerHtmlControl), // Type of the HtmlControl object
                        true,
                         "NextPagesClick"
                        );
                    break;
                case GridPagingActionType.PreviousPages:
                    InvokeMethod(
                        ControlName,
                        typeof(RadGridPagerHtmlControl), // Type of the HtmlControl object
                        true,
                         "PreviousPagesClick"
                        );
                    break;
                case GridPagingActionType.PageNumber:
                    // Only this case passes an argument: the stored page number, emitted after the
                    // method name.
                    InvokeMethod(
                        ControlName,
                        typeof(RadGridPagerHtmlControl), // Type of the HtmlControl object
                        true,
                         "PageNumberClick", this.PageNumber);
                    break;
            }
        }

        /// <summary>
        /// Sets the PageNumber entry to true for any kind other than PageNumber. For example,
        /// NextPage makes it read-only, and PageNumber makes it editable.
        /// </summary>
        private void SetReadOnlyProperties()
        {
            DynamicReadOnlyProperties["PageNumber"] = this.ActionType != GridPagingActionType.PageNumber;
        }
    }
    #endregion
}
