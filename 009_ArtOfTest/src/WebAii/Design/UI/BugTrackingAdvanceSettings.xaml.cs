/*
 * Hosts the advanced bug-tracking options as fixed-size dialog content with Save and Cancel
 * buttons. The caller's configuration set is bound directly as the data context and handed back
 * unchanged through BugConfig. Edits made in the form therefore land on that same object, and
 * putting old values back on cancel is left to the caller.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.BugTracking;


namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for BugTrackingAdvanceSettings.xaml
    /// </summary>
    public partial class BugTrackingAdvanceSettings : Telerik.TestStudio.BaseUI.UI.CommonDialogs.ModalDialogContentBase
    {
        /// <summary>
        /// Shared with the caller, not copied, so every binding writes straight into the caller's
        /// settings.
        /// </summary>
        BugConfigurationSet _bugConfigSet;
        public BugTrackingAdvanceSettings(BugConfigurationSet bugConfigSet)
        {
            Telerik.TestStudio.BaseUI.UI.StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml"
            });
            InitializeComponent();
            // The same instance serves as both data context and BugConfig result, so what the form
            // shows and what the caller reads cannot diverge.
            this.DataContext = _bugConfigSet = bugConfigSet;
        }

        public BugConfigurationSet BugConfig
        {
            get { return _bugConfigSet; }
        }

        #region ModalDialogContentBase Members

        public override string Title
        {
            get { return "Bug Tracking Settings"; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new System.Windows.Forms.DialogResult[]  
            { 
                 System.Windows.Forms.DialogResult.OK,               
                 System.Windows.Forms.DialogResult.Cancel    
            };
        }

        /// <summary>
        /// OK is relabelled Save; every other button gets an empty string.
        /// </summary>
        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            switch (button)
            {
                case System.Windows.Forms.DialogResult.OK:
                    return "Save";
            }
            return string.Empty;
        }
        #endregion
    }
}
