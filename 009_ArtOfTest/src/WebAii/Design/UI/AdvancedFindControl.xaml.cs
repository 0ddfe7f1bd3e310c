/*
 * Shows or hides an advanced find panel by switching this control between the two states of its
 * AdvancedFindViewStates group through the toolkit VisualStateManager, animating the change. The
 * constructor passes the theme style URIs to StylesLoader before InitializeComponent. The cancel
 * and save buttons only hide the panel. The back button also calls back into the owning
 * FindElementView held in AdvancedFind, so that property must be assigned before that button is
 * used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.TestStudio.BaseUI.UI;
using ArtOfTest.WebAii.Design.UI.WPFToolkit;

namespace ArtOfTest.WebAii.Design.UI
{
    [WPFToolkit.TemplateVisualState(Name = SHOW_ADVANCED_FIND_VIEW_STATE, GroupName = "AdvancedFindViewStates")]
    [WPFToolkit.TemplateVisualState(Name = HIDE_ADVANCED_FIND_VIEW_STATE, GroupName = "AdvancedFindViewStates")]
    public partial class AdvancedFindControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The attributes above declare both names in the AdvancedFindViewStates group, and
        /// SetState looks them up by name, so renaming one means renaming the matching visual state
        /// as well.
        /// </summary>
        internal const string SHOW_ADVANCED_FIND_VIEW_STATE = "ShowAdvancedFindViewState";
        internal const string HIDE_ADVANCED_FIND_VIEW_STATE = "HideAdvancedFindViewState";
        #endregion

        #region Constructors

        public AdvancedFindControl()
        {
            // Runs before InitializeComponent, so whatever this call sets up on the control is
            // already in place when the XAML content is built.
            StylesLoader.LoadStylesForNonStandalone(this,
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                                                              "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            InitializeComponent();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Holds the owning FindElementView, which callers must assign. It stays null until then,
        /// and backButton_Click dereferences it.
        /// </summary>
        public FindElementView AdvancedFind
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Every show and hide goes through this method, so a subclass can override it to intercept
        /// state changes; useTransition is passed on unchanged.
        /// </summary>
        protected virtual void SetState(string state, bool useTransition)
        {
            WPFToolkit.VisualStateManager.GoToState(this, state, useTransition);
        }

        public void ShowAdvancedFindView()
        {
            SetState(SHOW_ADVANCED_FIND_VIEW_STATE, true);
        }

        public void HideAdvancedFindView()
        {
            SetState(HIDE_ADVANCED_FIND_VIEW_STATE, true);

        }
        #endregion

        #region EventHandlers

        private void _cancelAdvancedPanelButton_Click(object sender, RoutedEventArgs e)
        {
            HideAdvancedFindView();
        }

        private void _saveButton_Click(object sender, RoutedEventArgs e)
        {
            HideAdvancedFindView();
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            HideAdvancedFindView();
            // This runs after the panel has been hidden, so the owning view switches back once
            // this control is already in its hidden state.
            AdvancedFind.SwitchBackFromAdvanceView();
        }
        #endregion
    }
}
