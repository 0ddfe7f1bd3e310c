using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Design.UI.WPFToolkit;

namespace ArtOfTest.WebAii.Design.UI
{
    ///<Summary>
    /// A control that is used to display a group of Filter expressions.
    ///</Summary>
    [WPFToolkit.TemplateVisualState(Name = THEN_EXPRESSION_VISUAL_STATE, GroupName = "ExpressionStates")]
    [WPFToolkit.TemplateVisualState(Name = NORMAL_EXPRESSION_VISUAL_STATE, GroupName = "ExpressionStates")]
    [WPFToolkit.TemplateVisualState(Name = NORMAL_FILTER_GROUP_STATE, GroupName = "FilterGroupMouseEventsStates")]
    [WPFToolkit.TemplateVisualState(Name = MOUSE_ENTER_FILTER_GROUP_STATE, GroupName = "SelectGroupState")]
    [WPFToolkit.TemplateVisualState(Name = SELECTED_FILTER_GROUP_STATE, GroupName = "SelectFilterGroupStates")]
    [WPFToolkit.TemplateVisualState(Name = UN_SELECTED_FILTER_GROUP_STATE, GroupName = "SelectFilterGroupStates")]
    public partial class FilterGroupControl : UserControl
    {
        ///<Summary>
        /// String representing THEN_EXPRESSION_VISUAL_STATE
        ///</Summary>
        internal const string THEN_EXPRESSION_VISUAL_STATE = "ThenExpressionVisualState";
        ///<Summary>
        /// String representing NORMAL_EXPRESSION_VISUAL_STATE
        ///</Summary>
        internal const string NORMAL_EXPRESSION_VISUAL_STATE = "NormalExpressionVisualState";

        ///<Summary>
        /// String representing NORMAL_FILTER_GROUP_STATE
        ///</Summary>
        internal const string NORMAL_FILTER_GROUP_STATE = "NormalFilterGroupState";
        ///<Summary>
        /// String representing MOUSE_ENTER_FILTER_GROUP_STATE
        ///</Summary>
        internal const string MOUSE_ENTER_FILTER_GROUP_STATE = "MouseEnterFilterGroupState";

        ///<Summary>
        /// String representing SELECTED_FILTER_GROUP_STATE
        ///</Summary>
        internal const string SELECTED_FILTER_GROUP_STATE = "SelectedFilterGroupState";
        ///<Summary>
        /// String representing UN_SELECTED_FILTER_GROUP_STATE
        ///</Summary>
        internal const string UN_SELECTED_FILTER_GROUP_STATE = "UnSelectedFilterGroupState";

        ///<Summary>
        /// A dependency property to be called when the IsSelected property is chnaged
        ///</Summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(Boolean), typeof(FilterGroupControl), new PropertyMetadata(OnIsSelectedChanged));

        ///<Summary>
        /// A dependency property to be called when the IsThenGroup property is chnaged
        ///</Summary>
        public static readonly DependencyProperty IsThenGroupProperty = DependencyProperty.Register(
            "IsThenGroup", typeof(Boolean), typeof(FilterGroupControl), new PropertyMetadata(OnIsThenGroupChanged));

        /// <summary>
        /// Get the ViewModel for this control.
        /// </summary>
        public FilterGroupModel Model
        {
            // The DataContext must be a FilterGroupModel; any other type throws on access.
            get { return (FilterGroupModel) DataContext; }
        }

        /// <Summary>
        /// Constructor
        /// </Summary>
        public FilterGroupControl()
        {
            // Styles are loaded before InitializeComponent so the XAML can resolve them.
            StylesLoader.LoadStylesForNonStandalone(this, "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            
            this.InitializeComponent();
        }

        public FindElementView FilterGroup { get; set; }

        protected virtual void SetState(String state, Boolean useTransition)
        {
            WPFToolkit.VisualStateManager.GoToState(this, state, useTransition);
        }

        /// <summary>
        /// Show the ExpressionLine in the state of THEN Expression.
        /// </summary>
        public void ThenExpression()
        {
            SetState(THEN_EXPRESSION_VISUAL_STATE, true);
        }

        /// <summary>
        /// Show the ExpressionLine in the state of Non-THEN Expression.
        /// </summary>
        public void NormalExpression()
        {
            SetState(NORMAL_EXPRESSION_VISUAL_STATE, true);
        }

        /// <summary>
        /// Set to state of MouseEnter.
        /// </summary>
        void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            // The mouse states belong to FilterGroupMouseEventsStates in the XAML, which is
            // independent of selection, so hover and selection can show at once.
            SetState(MOUSE_ENTER_FILTER_GROUP_STATE, true);
        }

        /// <summary>
        /// Set to state of Normal.
        /// </summary>
        void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            SetState(NORMAL_FILTER_GROUP_STATE, true);
        }

        /// <summary>
        /// Select this filter.
        /// </summary>
        void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click only selects; clearing IsSelected is left to whatever sets it false on this
            // control.
            if(!IsSelected)
            {
                IsSelected = true;
            }
        }
        
        /// <Summary>
        /// Get or Set whether this control is IsSelected.
        /// </Summary>
        public Boolean IsSelected 
        {
            get { return (Boolean)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so setting the same value again
        /// does not re-run the transition.
        /// </summary>
        static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FilterGroupControl myFilterGroup = (FilterGroupControl)d;
            if(!(Boolean)e.NewValue)
            {
                myFilterGroup.SetState(UN_SELECTED_FILTER_GROUP_STATE, true);
            }
            else
            {
                myFilterGroup.SetState(SELECTED_FILTER_GROUP_STATE, true);
            }
        }

        public Boolean IsThenGroup 
        {
            get { return (Boolean)GetValue(IsThenGroupProperty); }
            set { SetValue(IsThenGroupProperty, value); }
        }

        /// <summary>
        /// Keeps the expression line style in step with the bound value: a then-group gets the THEN
        /// line, others the normal one.
        /// </summary>
        static void OnIsThenGroupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Boolean isThenGroup = (Boolean)e.NewValue;
            FilterGroupControl myFilterGroup = (FilterGroupControl)d;
            // Writing the same value back makes no change, so the callback is not raised again.
            myFilterGroup.IsThenGroup = isThenGroup;
            if(isThenGroup)
            {
                myFilterGroup.ThenExpression();
            }
            else
            {
                myFilterGroup.NormalExpression();
            }
        }

        #region Commands

        /// <summary>
        /// Add a new filter group.
        /// </summary>
        void _thenButton_Click(object sender, RoutedEventArgs e)
        {
            // Adds a new blank group chained after this one.
            Model.CreateBlankGroup();
        }

        /// <summary>
        /// Delete a filter group.
        /// </summary>
        void _deleteThenGroupButton_Click(object sender, RoutedEventArgs e)
        {
            Model.DeleteGroup();
        }

        #endregion Commands
    }
}
