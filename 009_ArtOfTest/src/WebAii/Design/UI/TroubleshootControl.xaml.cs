/*
 * Shows or hides a troubleshooting panel for the owning FindElementView, held in Troubleshoot, by
 * switching between two visual states with transitions. Cancel only hides the panel. Selecting a
 * new element hides the panel and then asks the owning view to show its select-new-element view.
 * Updating values hides the panel, rebuilds the sentences from the current element through the
 * view's model and then validates. Troubleshoot must be assigned before either of the last two
 * buttons is used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.WebAii.Design.UI.WPFToolkit;

namespace ArtOfTest.WebAii.Design.UI
{
    [WPFToolkit.TemplateVisualState(Name = SHOW_TROUBLESHOOT_PANEL_STATE, GroupName = "TroubleshootViewStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_TROUBLESHOOT_PANEL_STATE, GroupName = "TroubleshootViewStates")]
    public partial class TroubleshootControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The attributes above declare both names in the TroubleshootViewStates group, and
        /// SetState looks them up by name.
        /// </summary>
        internal const string SHOW_TROUBLESHOOT_PANEL_STATE = "ShowTroubleshootPanelState";
        internal const string HIDE_TROUBLESHOOT_PANEL_STATE = "HideTroubleshootPanelState";
        #endregion

        #region Constructors

        public TroubleshootControl()
        {
            // The style URIs are passed before InitializeComponent, so whatever this call sets up
            // is in place when the XAML content is built.
            StylesLoader.LoadStylesForNonStandalone(this,
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Show and hide both route through this virtual method, so a subclass can override it;
        /// useTransition is forwarded unchanged.
        /// </summary>
        protected virtual void SetState(string state, bool useTransition)
        {
            WPFToolkit.VisualStateManager.GoToState(this, state, useTransition);
        }

        /// <summary>
        /// The owning view, assigned by the caller. It is null until then, and both the
        /// select-new-element and update handlers dereference it.
        /// </summary>
        public FindElementView Troubleshoot
        {
            get;
            set;
        }
        public void ShowTroubleshootView()
        {
            SetState(SHOW_TROUBLESHOOT_PANEL_STATE, true);
        }

        public void HideTroubleshootView()
        {
            SetState(HIDE_TROUBLESHOOT_PANEL_STATE, true);

        }
        #endregion

        #region Events

        //Cancel
        private void _cancelButton_Click(object sender, RoutedEventArgs e)
        {
            HideTroubleshootView();
        }

        //SElectNewElement
        private void _selectNewElementButton_Click(object sender, RoutedEventArgs e)
        {
            HideTroubleshootView();
            // The panel is hidden first, so the new view appears once this control is already
            // hidden.
            Troubleshoot.ShowSelectNewElementView();
        }

        //Update Clause Values
        private void _updateValueButton_Click(object sender, RoutedEventArgs e)
        {
            // Build new sentances
            HideTroubleshootView();
            // The sentences are rebuilt before Validate, so validation checks the clauses taken
            // from the current element rather than the old ones.
            Troubleshoot.Model.BuildSentancesFromCurrentElement();
            Troubleshoot.Validate();
        }
        #endregion
    }
}
