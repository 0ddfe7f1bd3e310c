/*
 * Shows a suggestion that the user can accept by clicking it, with its appearance driven by three
 * visual-state groups: show/hide, mouse enter/leave, and enabled/disabled. A left click on the
 * layout root hides the suggestion and then calls AddSuggestion on the SuggestedExpressionModel
 * taken from DataContext. The change callbacks of the IsHideState and IsDisabled dependency
 * properties move their state groups without transitions, and IsDisabled also switches IsEnabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.UI.WPFToolkit;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    [WPFToolkit.TemplateVisualState(Name = SHOW_SUGGESTION_STATE, GroupName = "SuggestionExpressionStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_SUGGESTION_STATE, GroupName = "SuggestionExpressionStates")]
    [WPFToolkit.TemplateVisualState(Name = SUGGESTED_MOUSE_ENTER_STATE, GroupName = "SuggestionMouseEventStates")]
    [WPFToolkit.TemplateVisualState(Name = SUGGESTED_MOUSE_LEAVE_STATE, GroupName = "SuggestionMouseEventStates")]
    [WPFToolkit.TemplateVisualState(Name = NORMAL_SUGGESTION_STATE, GroupName = "DisabledSuggestionExpressionStates")]
    [WPFToolkit.TemplateVisualState(Name = DISABLED_SUGGESTION_STATE, GroupName = "DisabledSuggestionExpressionStates")]
    public partial class SuggestedExpressionControl : UserControl
    {
        /// <summary>
        /// These names must match the states in the control template's groups, as declared by the
        /// TemplateVisualState attributes above.
        /// </summary>
        internal const string SHOW_SUGGESTION_STATE = "ShowSuggestionState";
        internal const string HIDE_SUGGESTION_STATE = "HideSuggestionState";

        internal const string SUGGESTED_MOUSE_ENTER_STATE = "SuggestedMouseEnterState";
        internal const string SUGGESTED_MOUSE_LEAVE_STATE = "SuggestedMouseLeaveState";

        internal const string NORMAL_SUGGESTION_STATE = "EnabledSuggestionState";
        internal const string DISABLED_SUGGESTION_STATE = "DisabledSuggestionState";

        /// <summary>
        /// The default is false, and the callback runs only when the value changes. So the hide
        /// state is not applied until IsHideState first becomes true, and the show state is applied
        /// only when it returns to false.
        /// </summary>
        public static readonly DependencyProperty IsHideStateProperty =
            DependencyProperty.Register("IsHideState", typeof (bool), typeof (SuggestedExpressionControl),
                                        new PropertyMetadata(OnIsHideState));

        /// <summary>
        /// The default is also false, so the disabled state and IsEnabled = false are applied only
        /// once IsDisabled is set to true.
        /// </summary>
        public static readonly DependencyProperty IsDisabledProperty =
            DependencyProperty.Register("IsDisabled", typeof (bool), typeof (SuggestedExpressionControl),
                                        new FrameworkPropertyMetadata(OnIsDisabledChanged));

        public SuggestedExpressionModel Model
        {
            // The cast throws InvalidCastException when DataContext is some other type, and it
            // yields null when DataContext is null.
            get { return (SuggestedExpressionModel) this.DataContext; }
        }

        public SuggestedExpressionControl()
        {
            StylesLoader.LoadStylesForNonStandalone(
                this,
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            InitializeComponent();
        }

        /// <summary>
        /// The toolkit's VisualStateManager looks the state up in this control's template. The
        /// useTransition flag decides whether the change is animated.
        /// </summary>
        protected virtual void SetState(string state, bool useTransition)
        {
            WPFToolkit.VisualStateManager.GoToState(this, state, useTransition);
        }

        /// <summary>
        /// The suggestion is hidden before the model is asked to add it.
        /// </summary>
        public void SuggestedElementSelected()
        {
            IsHideState = true;
            Model.AddSuggestion();
        }

        private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse states use animated transitions, unlike the property-driven states, which
            // switch at once.
            SetState(SUGGESTED_MOUSE_ENTER_STATE, true);
        }

        private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            SetState(SUGGESTED_MOUSE_LEAVE_STATE, true);
        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SuggestedElementSelected();
        }

        public bool IsHideState
        {
            get { return (bool) GetValue(IsHideStateProperty); }
            set { SetValue(IsHideStateProperty, value); }
        }

        private static void OnIsHideState(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newState = (bool) e.NewValue;
            SuggestedExpressionControl control = (SuggestedExpressionControl) d;
            // Assigning the value it already holds raises no new change notification, so this line
            // does not re-enter the callback.
            control.IsHideState = newState;
            // For example, false selects ShowSuggestionState and true selects HideSuggestionState.
            if (!newState)
            {
                control.SetState(SHOW_SUGGESTION_STATE, false);
            }
            else
            {
                control.SetState(HIDE_SUGGESTION_STATE, false);
            }
        }

        public bool IsDisabled
        {
            get { return (bool) GetValue(IsDisabledProperty); }
            set { SetValue(IsDisabledProperty, value); }
        }

        private static void OnIsDisabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newDisabledState = (bool) e.NewValue;
            SuggestedExpressionControl control = (SuggestedExpressionControl) d;
            // Disabling also sets IsEnabled to false. WPF then stops raising mouse input on the
            // control, so a click can no longer select the suggestion.
            if (newDisabledState)
            {
                control.SetState(DISABLED_SUGGESTION_STATE, false);
                control.IsEnabled = false;
            }
            else
            {
                control.SetState(NORMAL_SUGGESTION_STATE, false);
                control.IsEnabled = true;
            }
        }
    }
}
