/*
 * Non-resizable modal dialog content titled "Warning". Its skip check box lets the caller read,
 * through SkipWarning, whether the user chose to skip this warning.
 */
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class DataDrivenWarningDialog : ModalDialogContentBase
    {
        #region Properties

        /// <summary>
        /// IsChecked is a nullable bool, so the indeterminate state (null) counts as not skipping.
        /// </summary>
        public bool SkipWarning
        {
            get 
            {
                if(!skipCheckBox.IsChecked.HasValue)
                {
                    return false;
                }

                return skipCheckBox.IsChecked.Value;
            }
        }

        #endregion

        #region Contructor

        public DataDrivenWarningDialog()
        {
            StylesLoader.LoadStylesForNonStandalone(this,
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
             "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");

            InitializeComponent();
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Returns true for every dialog result passed in, so no result gets special handling here.
        /// </summary>
        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return true; 
        }

        #endregion

        #region ModalDialogContentBase Members

        public override string Title { get { return "Warning"; } }

        public override bool CanResize
        {
            get { return false; }
        }

        #endregion

    }
}
