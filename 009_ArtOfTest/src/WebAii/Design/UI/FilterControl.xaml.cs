using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.WebAii.Design.UI.WPFToolkit;
using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels;

namespace ArtOfTest.WebAii.Design.UI
{
    ///<Summary>
    /// A control that can be used to set each filter expression.
    ///</Summary>
    [WPFToolkit.TemplateVisualState(Name = SHOW_FILTER_MENU_STATE, GroupName = "FilterMenuStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_FILTER_MENU_STATE, GroupName = "FilterMenuStates")]
    [WPFToolkit.TemplateVisualState(Name = SHOW_FILTER_CONTROL_STATE, GroupName = "FilterControlStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_FILTER_CONTROL_STATE, GroupName = "FilterControlStates")]
    [WPFToolkit.TemplateVisualState(Name = ERROR_STATE, GroupName = "ErrorStates")]
    [WPFToolkit.TemplateVisualState(Name = NO_ERROR_STATE, GroupName = "ErrorStates")]
    [WPFToolkit.TemplateVisualState(Name = AUTOCOMPLETE_MODE_STATE, GroupName = "AutoCompleteGroup")]
    [WPFToolkit.TemplateVisualState(Name = TEXTBOX_MODE_STATE, GroupName = "AutoCompleteGroup")]
    public partial class FilterControl : UserControl
    {
        /// <summary>
        /// Names passed to SetState must match the VisualState x:Name values in the XAML exactly; a
        /// mismatch leaves the visual state unchanged.
        /// </summary>
        internal const string SHOW_FILTER_MENU_STATE = "ShowFilterMenuState";
        internal const string HIDE_FILTER_MENU_STATE = "HideFilterMenuState";

        internal const string SHOW_FILTER_CONTROL_STATE = "ShowFilterControlState";
        internal const string HIDE_FILTER_CONTROL_STATE = "HideFilterControlState";
        
        internal const string ERROR_STATE = "ErrorState";
        internal const string NO_ERROR_STATE = "NoErrorState";
        
        internal const string AUTOCOMPLETE_MODE_STATE = "AutoCompleteMode";
        internal const string TEXTBOX_MODE_STATE = "AutoCompleteOff";
        
        /// <summary>
        /// Changes go through OnIsWrongChanged, so bindings that bypass the CLR setter still switch
        /// the error state.
        /// </summary>
        public static readonly DependencyProperty IsWrongProperty = DependencyProperty.Register(
            "IsWrong", typeof(Boolean), typeof(FilterControl), new PropertyMetadata(OnIsWrongChanged));
        
        public static readonly DependencyProperty AutoCompleteProperty = DependencyProperty.Register(
            "AutoComplete", typeof(Boolean), typeof(FilterControl), new PropertyMetadata(OnAutoCompleteChanged));

        /// <summary>
        /// Get the ViewModel for this View.
        /// </summary>
        public FilterModel Model
        {
            get { return (FilterModel)DataContext; }
        }

        /// <summary>
        /// Cleared by a mouse-down inside the popup and set again on the following mouse-up, so one
        /// click inside the panel does not close it.
        /// </summary>
        private Boolean _closePopup = true; 

        /// <Summary>
        /// Constructor
        /// </Summary>
        public FilterControl()
        {
            // Styles must be loaded before InitializeComponent so the XAML can resolve the
            // resources it references.
            StylesLoader.LoadStylesForNonStandalone(this, "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            
            this.InitializeComponent();
        }

        protected virtual void SetState(String state, Boolean useTransition)
        {
            WPFToolkit.VisualStateManager.GoToState(this, state, useTransition);
        }

        /// <summary>
        /// Show the Filter Control
        /// </summary>
        public void ShowFindExpression()
        {
            SetState(SHOW_FILTER_CONTROL_STATE, true);
        }

        /// <summary>
        /// Hide the Filter Control.
        /// </summary>
        public void HideFindExpression()
        {
            SetState(HIDE_FILTER_CONTROL_STATE, true);
        }

        /// <summary>
        /// Close dataDrivenPanel popup
        /// </summary>
        public void HideDataDrivenPanel()
        {
            dataDrivenContainer.IsOpen = false;
        }

        /// <summary>
        /// Show the Filter control.
        /// </summary>
        void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            ShowFindExpression();
        }

        #region FilterControl Commands

        /// <summary>
        /// Add an Filter.
        /// </summary>
        void _addExpressionButton_Click(object sender, RoutedEventArgs e)
        {
            Model.AddEmptyFilter();
        }

        /// <summary>
        /// Delete an Filter.
        /// </summary>
        void _deleteExpressionButton_Click(object sender, RoutedEventArgs e)
        {
            Model.DeleteThisFilter();
        }
        #endregion FilterControl Commands

        #region State Change Events

        /// <summary>
        /// Set Control to MouseEnter state.
        /// </summary>
        void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            SetState(SHOW_FILTER_MENU_STATE, true);
        }

        /// <summary>
        /// Set Control to MouseLeave state.
        /// </summary>
        void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            SetState(HIDE_FILTER_MENU_STATE, true);
        }
        #endregion State Change Events

        #region Animation Actions

        /// <summary>
        /// The setter calls SetValue, which raises OnIsWrongChanged, which calls this setter again
        /// with the same value; the second SetValue makes no change and so the loop stops after one
        /// pass, applying the state twice.
        /// </summary>
        public Boolean IsWrong 
        {
            get { return (Boolean)GetValue(IsWrongProperty); }
            set
            {
                SetValue(IsWrongProperty, value);
                if (value)
                {
                    SetState(ERROR_STATE, true);
                }
                else
                {
                    SetState(NO_ERROR_STATE, true);   
                }
            }
        }

        static void OnIsWrongChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FilterControl myFilter = (FilterControl)d;
            // Routes a bound change through the setter so a change made only on the dependency
            // property still updates the error visual state.
            myFilter.IsWrong = (Boolean)e.NewValue;
        }

        /// <Summary>
        /// Get or Set the Value for AutoComplete.
        /// </Summary>
        public Boolean AutoComplete 
        {
            get { return (Boolean)GetValue(AutoCompleteProperty); }
            set { SetValue(AutoCompleteProperty, value); }
        }
        
        /// <Summary>
        /// Change the visual state for Autocomplete.
        /// </Summary>
        static void OnAutoCompleteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FilterControl filter = (FilterControl)d;
            // Switched without a transition so the property field swaps between autocomplete and
            // plain text box at once.
            if((Boolean)e.NewValue)
            {
                filter.SetState(AUTOCOMPLETE_MODE_STATE, false);
            }
            else
            {
                filter.SetState(TEXTBOX_MODE_STATE, false);
            }
        }
        #endregion Animation Actions

        #region Events

        /// <summary>
        /// Handle when Do Data Bind button is clicked. 
        /// </summary>
        void DataDrivenPanelSetClicked(object sender, RoutedEventArgs e)
        {
            // Closes the popup through the model because the popup's IsOpen is bound to
            // IsDataDrivenPanelOpen.
            Model.IsDataDrivenPanelOpen = false;

            // get a reference to FindElementView to set subscription to listen for mouseclicks
            ContentControl febView;
            if (Orchestrator.Current.SKU == DesignSKU.Standalone)
            {
                febView = this.ParentOfType<Window>();
            }
            else
            {
                febView = this.ParentOfType<FindElementView>();
            }

            if (febView != null)
            {
                // Drops the outside-click handler added when the panel opened; without this it
                // would stay attached to the window or view after Set.
                febView.PreviewMouseUp -= febView_PreviewMouseUp;
            }

            DataBindingHierarchicalPanelModel dbhModel = dataBindingPanel.DataContext as DataBindingHierarchicalPanelModel;

            // if user does not select a value, just exit
            if (string.IsNullOrEmpty(dbhModel.SelectedValue))
            {
                return;
            }

            // open a warning window if we are not skipping it.
            if (!Orchestrator.Current.Project.UserSettings.SkipFindExpressionSetDataDrivenWarning)
            {
                // The value is applied only when the dialog closes with a true result; a cancel or
                // a close without a result leaves the filter unbound.
                var warningDialog = new DataDrivenWarningDialog();
                RadWindow.Confirm(new DialogParameters()
                {
                    Content = warningDialog,
                    Header = "Warning",
                    Owner = febView,
                    Closed = (s, a) =>
                    {
                        if (a.DialogResult.HasValue)
                        {
                            if (a.DialogResult.Value)
                            {
                                SetDataDrivenValue(dbhModel);
                            }
                        }

                        // The skip choice is saved whatever the result, so later Set clicks apply
                        // the value without asking.
                        if (warningDialog.SkipWarning)
                        {
                            Orchestrator.Current.Project.UserSettings.SkipFindExpressionSetDataDrivenWarning = true;
                        }
                    }
                });
            }
            else // just set the DataDriven Value
            {
                SetDataDrivenValue(dbhModel);
            }
        }

        private void SetDataDrivenValue(DataBindingHierarchicalPanelModel dbhModel)
        {
            // Marking the parent as data-driven turns off further binding on it and records which
            // data provider the value comes from.
            var filter = Model;
            // set DataDrivenFilter Name on the parentmodel
            filter.ParentGroup.ParentModel.DataDrivenFilter = filter.DataPanelModel.SelectedDataProviderName;
            filter.ParentGroup.ParentModel.CanBeDataBound = false;
            filter.ParentGroup.ParentModel.IsDataDriven = true;
            filter.IsDataBound = true;

            // set the value
            filter.Value = string.Format("$({0})", dbhModel.SelectedValue);

            // if model is displayed connected to editor, signal validation request
            if (filter.ParentGroup.ParentModel.IsConnected)
            {
                // Validation runs only when the model is shown connected to the editor.
                filter.ParentGroup.ParentModel.OnValidationRequest();
            }

            // change the state after validation
            filter.Value = string.Format("$({0})", dbhModel.SelectedValue);
        }

        /// <summary>
        /// Handle when Clear Data Binding button is clicked
        /// </summary>
        void DataDrivenPanelClearClicked(object sender, RoutedEventArgs e)
        {
            var filter = Model;

            // The panel closes even when nothing is bound, before the early return.
            filter.IsDataDrivenPanelOpen = false;

            if (!filter.ParentGroup.ParentModel.IsDataDriven)
            {
                return;
            }

            // Clearing reverses what SetDataDrivenValue set, in the same places, so the parent can
            // be bound again.
            filter.DataPanelModel.SelectedDataProviderName = string.Empty;

            // set isdatabound propery to false so that visual state change will update
            filter.IsDataBound = false;

            // reset filter group level stuff back to nomie
            filter.ParentGroup.ParentModel.CanBeDataBound = true;
            filter.ParentGroup.ParentModel.IsDataDriven = false;

            // if model is displayed connected to editor, signal validation request
            if (filter.ParentGroup.ParentModel.IsConnected)
            {
                filter.ParentGroup.ParentModel.OnValidationRequest();
            }
        }

        /// <summary>
        /// Handle when user clicks DataDriven Button to open DataDrivenPanel popup 
        /// </summary>
        void dataDrivenButton_Click(object sender, RoutedEventArgs e)
        {
            Model.IsDataDrivenPanelOpen = true;

            // subscribe to the hide event of dataDrivenPanel popup so that we can close the popup when user clicks on febView
            // FindElementView.PreviewMouseDown is handled in filterGroupControl. So we used to need to handle the same event with a variable since the event bobbles up and both events get called.
            dataDrivenContainer.PreviewMouseDown += dataDrivenContainer_PreviewMouseDown;

            // get a reference to FindElementView to set subscription to listen for mouseclicks
            UIElement febView;
            if (Orchestrator.Current.SKU == DesignSKU.Standalone)
            {
                febView = this.ParentOfType<Window>();
            }
            else
            {
                febView = this.ParentOfType<FindElementView>();
            }

            if (febView != null)
            {
                // PreviewMouseUp on the window or view sees every click, including those inside
                // the popup, which is why _closePopup is checked.
                febView.PreviewMouseUp += febView_PreviewMouseUp;
            }
        }

        /// <summary>
        /// Clicking outside of DataDrivenPanel will hide the panel
        /// </summary>
        void febView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Since 2 events are subscribed, hide the popup only when one event is fired
            if (_closePopup && dataDrivenContainer.IsOpen)
            {
                // The sender is the element subscribed above, a Window or FindElementView, both
                // ContentControls.
                var febView = (ContentControl)sender;

                // set a property to Model so that the DataDrivenButton color can change
                Model.IsDataDrivenPanelOpen = false;

                dataDrivenContainer.PreviewMouseDown -= dataDrivenContainer_PreviewMouseDown;
                // Both handlers are removed so reopening the panel does not attach them twice.
                febView.PreviewMouseUp -= febView_PreviewMouseUp;
            }
            else
            {
                _closePopup = true;
            }
        }

        /// <summary>
        /// Prevent mouseclick from bobbling up
        /// </summary>
        void dataDrivenContainer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _closePopup = false;
        }

        /// <summary>
        /// If value entered is empty, reset what is entered.
        /// </summary>
        private void ValueTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // An empty or null value is not kept; the model restores its value when the box loses
            // focus.
            if (String.IsNullOrEmpty(Model.Value))
            {
                Model.ResetValue();
            }
        }
        #endregion Events
    }
}
