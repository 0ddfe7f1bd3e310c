using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Represents a descriptor used for TreeList's advanced pager
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListAdvancedPagingActionDescriptor")]
    public class TreeListAdvancedPagingActionDescriptor : RadControlAction
    {
        /// <summary>
        /// Only one of pageNum and pageSize is filled, chosen by the action type. The other keeps
        /// its default of 0.
        /// </summary>
        private TreeListAdvancedPagerActionType actionType;
        private int pageNum;
        private int pageSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListAdvancedPagingActionDescriptor"/> class.
        /// </summary>
        public TreeListAdvancedPagingActionDescriptor(Element pagerItem, TreeListAdvancedPagerActionType actionType, int pageArg) : base("RadTreeListPager", pagerItem)
        {
            this.actionType = actionType;

            // Example: (GoToPage, 3) gives PageNumber 3 and PageSize 0. Any other action type
            // stores pageArg in neither field.
            switch (actionType)
            {
                case TreeListAdvancedPagerActionType.GoToPage:
                    pageNum = pageArg;
                    break;

                case TreeListAdvancedPagerActionType.ChangePageSize:
                    pageSize = pageArg;
                    break;
            }

            // Add predefined tags for native code generation
            TargetsCustomControlTypes.Add(ControlName, typeof(TreeListPager));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListAdvancedPagingActionDescriptor"/> class.
        /// </summary>
        public TreeListAdvancedPagingActionDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets advanced pager action type.
        /// </summary>
        [Category("Behavior")]
        [Description("The advanced pager action type.")]
        [DataMember()]
        [RefreshProperties(RefreshProperties.All)]
        public TreeListAdvancedPagerActionType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                // Changing the action type leaves PageNumber and PageSize as they are.
                // RefreshProperties.All makes the property grid redraw every property after the
                // change.
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Gets or sets the page number for GoToPage
        /// </summary>
        [Category("Behavior")]
        [Description("The page number in case of 'GoToPage' advanced pager action type.")]
        [DataMember()]
        [ReadOnly(true)]
        [DataDriven]
        public int PageNumber
        {
            get
            {
                return pageNum;
            }
            set
            {
                // PageNumber is read-only in the property grid but still marked DataDriven.
                pageNum = value;
                OnPropertyChanged("PageNumber");
            }
        }

        /// <summary>
        /// Gets or sets the page size for ChangePageSize
        /// </summary>
        [Category("Behavior")]
        [Description("The page size in case of 'ChangePageSize' advanced pager action type.")]
        [DataMember()]
        [ReadOnly(true)]
        public int PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
                OnPropertyChanged("PageSize");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Action types other than GoToPage and ChangePageSize produce an empty
                // description.
                string desc = string.Empty;

                switch (ActionType)
                {
                    case TreeListAdvancedPagerActionType.GoToPage:
                        // Example: GoToPage with page 3 gives "go to page '3'.".
                        desc = "go to page '" + PageNumber + "'.";
                        break;

                    case TreeListAdvancedPagerActionType.ChangePageSize:
                        // Example: ChangePageSize with size 50 gives "change page size to '50'.".
                        desc = "change page size to '" + PageSize + "'.";
                        break;
                }

                return desc;
            }
        }

        /// <summary>
        /// Executes the current action on the given browser instance.
        /// </summary>
        /// <param name="browser">The browser instance that will execute the action.</param>
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            // The pager wrapper is built from the element recorded as the pager item.
            TreeListPager rlp = ControlElement.As<TreeListPager>();

            switch (ActionType)
            {
                case TreeListAdvancedPagerActionType.GoToPage:
                    // Do not need to pas arg, because compiler confuses below method with the one
                    // which accepts the element to click first.
                    rlp.GoToPage();
                    break;

                case TreeListAdvancedPagerActionType.ChangePageSize:
                    // Do not need to pas arg, because compiler confuses below method with the one
                    // which accepts the element to click first.
                    rlp.ChangePageSize();
                    break;
            }
        }

        /// <summary>
        /// Converts a descriptor to native code.
        /// </summary>
        public override void ToCode()
        {
            // The base code generation runs before the pager method call is added.
            base.ToCode();

            // These strings name TreeListPager methods that the generated code calls. They must
            // match those method names exactly.
            string action = string.Empty;

            switch (ActionType)
            {
                case TreeListAdvancedPagerActionType.GoToPage:
                    action = "GoToPage";
                    break;

                case TreeListAdvancedPagerActionType.ChangePageSize:
                    action = "ChangePageSize";
                    break;
            }
            // The generated call passes no page argument, which matches Execute.
            InvokeMethod(ControlName, typeof(TreeListPager), true, action);
        }
    }
}
