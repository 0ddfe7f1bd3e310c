/*
 * Records a RadPivotGrid advanced pager step, either going to a page or changing the page size, as
 * a serializable action. ActionType decides which of PageNumber or PageSize is meaningful. It also
 * decides the description text, the pager method called in Execute, and the method name written by
 * ToCode. Changing ActionType through its setter also toggles which of the two numeric properties
 * a property grid lets the user edit.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "PivotGridAdvancedPagerAction")]
    [Serializable]
    public class PivotGridAdvancedPagerAction : Telerik.WebAii.Design.Translators.Html.Common.RadControlAction
    {
        #region Fields
        /// <summary>
        /// Serialized through ActionType, which selects the active branch in every switch of the
        /// class.
        /// </summary>
        private PivotGridAdvancedPagerActionType actionType;
        /// <summary>
        /// Used only when actionType is GoToPage; otherwise it stays 0 unless it is set through
        /// PageNumber.
        /// </summary>
        private int pageNum;
        /// <summary>
        /// Used only when actionType is ChangePageSize; otherwise it stays 0 unless it is set
        /// through PageSize.
        /// </summary>
        private int pageSize;
        #endregion

        #region Ctor
        public PivotGridAdvancedPagerAction(Element pagerItem, PivotGridAdvancedPagerActionType actionType, int pageArg)
            : base("RadPivotGridPager", pagerItem)
        {
            this.actionType = actionType;

            // The single pageArg is routed by action type. For example, ChangePageSize with 50
            // sets pageSize to 50 and leaves pageNum at 0.
            switch (actionType)
            {
                case PivotGridAdvancedPagerActionType.GoToPage:
                    this.pageNum = pageArg;
                    break;
                case PivotGridAdvancedPagerActionType.ChangePageSize:
                    this.pageSize = pageArg;
                    break;
            }

            // Maps ControlName to PivotGridPager, the wrapper that Execute and ToCode use.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridPager));
        }

        public PivotGridAdvancedPagerAction()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// RefreshProperties.All makes a property grid re-query every property after a change, so
        /// the read-only flags set below take effect.
        /// </summary>
        [DataMember, RefreshProperties(RefreshProperties.All), PrimaryProperty, Category("Behavior")]
        [Description("The advanced pager action type.")]
        public PivotGridAdvancedPagerActionType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
                // Only this setter updates the read-only flags; the constructor assigns the field
                // directly and does not call this method.
                SetReadOnlyProperties();
            }
        }

        /// <summary>
        /// The number appears in Description but is not passed to the pager in Execute.
        /// </summary>
        [DataMember, Category("Behavior"), PrimaryProperty, DataDriven]
        [Description("The page number in case of 'GoToPage' advanced pager action type. This property is only for description.")]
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

        [DataMember, Category("Behavior")]
        [Description("The page size in case of 'ChangePageSize' advanced pager action type. This property is only for description.")]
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

        #endregion

        protected override string Description
        {
            get
            {
                // An action type that no case matches returns an empty description.
                string brief = string.Empty;
                switch (this.ActionType)
                {
                    case PivotGridAdvancedPagerActionType.GoToPage:
                        // With PageNumber 3, this yields "go to page '3'.".
                        brief = "go to page '" + this.PageNumber + "'.";
                        break;
                    case PivotGridAdvancedPagerActionType.ChangePageSize:
                        brief = "change page size to '" + this.PageSize + "'.";
                        break;
                }

                return brief;
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            PivotGridPager listElement = this.ControlElement.As<PivotGridPager>();
            switch (this.ActionType)
            {
                case PivotGridAdvancedPagerActionType.GoToPage:
                    // Neither pager call receives PageNumber or PageSize, so replay depends only
                    // on the recorded pager element and the action type.
                    listElement.GoToPage();
                    break;
                case PivotGridAdvancedPagerActionType.ChangePageSize:
                    listElement.ChangePageSize();
                    break;
            }
        }


        public override void ToCode()
        {
            base.ToCode();

            string methodName = string.Empty;
            // These names must match the methods that Execute calls for the same action type.
            switch (this.ActionType)
            {
                case PivotGridAdvancedPagerActionType.GoToPage:
                    methodName = "GoToPage";
                    break;
                case PivotGridAdvancedPagerActionType.ChangePageSize:
                    methodName = "ChangePageSize";
                    break;
            }

            this.InvokeMethod(this.ControlName, typeof(PivotGridPager), true, methodName);
        }

        /// <summary>
        /// Keeps exactly one of the two numeric properties editable, based on the action type.
        /// </summary>
        private void SetReadOnlyProperties()
        {
            // Any type other than ChangePageSize is treated like GoToPage, so PageNumber stays
            // editable and PageSize is locked.
            if (this.ActionType != PivotGridAdvancedPagerActionType.ChangePageSize)
            {
                this.DynamicReadOnlyProperties["PageSize"] = true;
                this.DynamicReadOnlyProperties["PageNumber"] = false;
            }
            else
            {
                this.DynamicReadOnlyProperties["PageSize"] = false;
                this.DynamicReadOnlyProperties["PageNumber"] = true;
            }
        }
    }
}
