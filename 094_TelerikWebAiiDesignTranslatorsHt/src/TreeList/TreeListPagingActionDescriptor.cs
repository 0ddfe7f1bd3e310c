using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// The action type for the page action.
    /// </summary>
    public enum TreeListPagingActionType
    {
        /// <summary>
        /// First page.
        /// </summary>
        FirstPage,

        /// <summary>
        /// Previous pages.
        /// </summary>
        PreviousPages,

        /// <summary>
        /// Previous page.
        /// </summary>
        PreviousPage,

        /// <summary>
        /// Next page.
        /// </summary>
        NextPage,
       
        /// <summary>
        /// Last page.
        /// </summary>
        LastPage,

        /// <summary>
        /// Next pages.
        /// </summary>
        NextPages,

        /// <summary>
        /// Loads a specific page.
        /// </summary>
        PageNumber,

        /// <summary>
        /// No paging action.
        /// </summary>
        None
    }

    /// <summary>
    /// The ActionDescriptor for the treelist paging action. Holds information for the
    /// action that has been performed. This object is used to call the Execute 
    /// method and to also emit code for the action when generating test code.
    /// </summary>
    [Serializable]
    [DataContract(Name = @"TreeListPagingActionDescriptor")]
    public class TreeListPagingActionDescriptor : RadControlAction 
    {
        private TreeListPagingActionType pagingType;
        private int pageNum;

        /// <summary>
        /// Initializes a new instance of the TreeListPagingActionDescriptor
        /// </summary>
        /// <param name="pagingType">The paging type.</param>
        public TreeListPagingActionDescriptor(Element pagerItem, TreeListPagingActionType pagingType)
            : base(@"RadTreeListPager", pagerItem)
        {
            this.pagingType = pagingType;
            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListPager));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListPagingActionDescriptor
        /// </summary>
        /// <param name="pagerItem">The pager element.</param>
        /// <param name="pageNum">The page number that causes the action.</param>
        public TreeListPagingActionDescriptor(Element pagerItem, int pageNum)
            : base(@"RadTreeListPager", pagerItem)
        {
            this.pageNum = pageNum;
            // This constructor fixes the type to PageNumber, which keeps PageNumber editable.
            this.pagingType = TreeListPagingActionType.PageNumber;
            SetReadOnlyProperties();
            TargetsCustomControlTypes.Add(this.ControlName, typeof(TreeListPager));
        }

        /// <summary>
        /// Initializes a new instance of the TreeListPagingActionDescriptor
        /// </summary>
        public TreeListPagingActionDescriptor() { }

        /// <summary>
        /// Gets or sets the type of the page action.
        /// </summary>
        [DataMember]
        [Category(@"Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [Description(@"The paging action type.")]
        public TreeListPagingActionType ActionType
        {
            get { return pagingType; }
            set
            {
                pagingType = value;
                // Called before the change notification so the grid refreshes with the updated
                // read-only state. It never clears the flag, so switching back to PageNumber
                // leaves it read-only.
                SetReadOnlyProperties();
                OnPropertyChanged(@"ActionType");
            }
        }

        /// <summary>
        /// Gets or sets a page number that causes a page index change operation.
        /// If the ActionType value is PageNumber only then, PageNumber
        /// should be assigned.
        /// </summary>
        [DataMember]
        [Category(@"Behavior")]
        [Description(@"The page number that causes the action in case of TreeListPagingActionType.PageNumber action.")]
        public int PageNumber
        {
            get { return pageNum; }
            set
            {
                pageNum = value;
                OnPropertyChanged(@"PageNumber");
            }
        }

        /// <summary>
        /// Provides a description of the Action
        /// </summary>
        protected override string Description
        {
            get
            {
                string description = string.Empty;
                
                switch (ActionType)
                {
                    case TreeListPagingActionType.FirstPage:
                        description = "load first page.";
                        break;
                    case TreeListPagingActionType.PreviousPages:
                        description = "load previous pages.";
                        break;
                    case TreeListPagingActionType.PreviousPage:
                        description = "load previous page.";
                        break;
                    case TreeListPagingActionType.NextPage:
                        description = "load next page.";
                        break;
                    case TreeListPagingActionType.LastPage:
                        description = "load last page.";
                        break;
                    case TreeListPagingActionType.NextPages:
                        description = "load next pages.";
                        break;
                    case TreeListPagingActionType.PageNumber:
                        // For example, pageNum 4 gives "load page '4'."
                        description = "load page '" + this.pageNum + "'.";
                        break;
                }

                return description;
            }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            var radTreeListPager = ControlElement.As<TreeListPager>();

            switch (ActionType)
            {
                case TreeListPagingActionType.FirstPage:
                    radTreeListPager.LoadFirstPage();
                    break;
                case TreeListPagingActionType.PreviousPages:
                    radTreeListPager.LoadPreviousPages();
                    break;
                case TreeListPagingActionType.PreviousPage:
                    radTreeListPager.LoadPreviousPage();
                    break;
                case TreeListPagingActionType.NextPage:
                    radTreeListPager.LoadNextPage();
                    break;
                case TreeListPagingActionType.NextPages:
                    radTreeListPager.LoadNextPages();
                    break;
                case TreeListPagingActionType.LastPage:
                    radTreeListPager.LoadLastPage();
                    break;
                case TreeListPagingActionType.PageNumber:
                    // PageNumber is passed through unchecked; what a page outside the pager's
                    // range does is up to TreeListPager.
                    radTreeListPager.LoadPage(this.PageNumber);
                    break;
            }
        }

        /// <summary>
        /// Emits code to the test file that is behind the scene when
        /// generating a test file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            var actionType = ActionType;
              
            switch (actionType)
            {                                
                case TreeListPagingActionType.FirstPage:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadFirstPage");
                    break;
                case TreeListPagingActionType.PreviousPages:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadPreviousPages");
                    break;
                case TreeListPagingActionType.PreviousPage:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadPreviousPage");
                    break;
                case TreeListPagingActionType.NextPage:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadNextPage");
                    break;
                case TreeListPagingActionType.NextPages:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadNextPages");
                    break;
                case TreeListPagingActionType.LastPage:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadLastPage");
                    break;
                case TreeListPagingActionType.PageNumber:
                    this.InvokeMethod(this.ControlName,
                        typeof(TreeListPager), true, @"LoadPage", this.PageNumber);
                    break;
                default:
                    break;
            }
        }

        private void SetReadOnlyProperties()
        {
            if (this.ActionType != TreeListPagingActionType.PageNumber)
            {
                base.DynamicReadOnlyProperties["PageNumber"] = true;
            }
        }
    }
}
