/*
 * Code-behind for a modal dialog that binds a test to a data source. The view model is created
 * over the dialog's dispatcher and set as DataContext, and it reports button-state changes through
 * an event that this dialog forwards to the base class. Once the dialog has loaded, the OK state
 * is pushed as false. On OK, OnPrePrompt copies the edited DataInfo into the test and marks the
 * test dirty. OnPostPrompt unhooks the event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using ArtOfTest.WebAii.Design.UI.DataSources.ViewModels;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for BindTest.xaml
    /// </summary>
    public partial class BindTest : ModalDialogContentBase
    {
        public BindTest()
        {
            // The theme dictionaries are loaded before InitializeComponent so that the markup can
            // resolve brushes and styles from them.
            StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml"
            });
            InitializeComponent();
            DataContext = new BindTestViewModel(Dispatcher);
            // This must follow the DataContext assignment, because ViewModel reads DataContext and
            // would be null before it.
            ViewModel.ButtonStateChanged += ViewModelButtonStateChanged;
            Loaded += BindTestLoaded;
        }

        private void BindTestLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler removes itself, so the initial push of button state happens only on the
            // first Loaded.
            Loaded -= BindTestLoaded;
            OnButtonStateChanged(DialogResult.OK, false);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Throw")]
        public void ViewModelButtonStateChanged(DialogResult arg1, bool arg2)
        {
            OnButtonStateChanged(arg1, arg2);
        }

        BindTestViewModel ViewModel
        {
            get { return DataContext as BindTestViewModel; }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Throw")]
        public override bool OnPrePrompt(DialogResult prompt)
        {
            // A null IsChecked counts as unchecked, so TSql is cleared.
            if(UseTSQL.IsChecked.GetValueOrDefault())
            {
                ViewModel.DataInfo.TSql = TSQLText.Text;
            }
            else
            {
                ViewModel.DataInfo.TSql = string.Empty;
            }
            if(prompt == DialogResult.OK)
            {
                var dv = (PreviewGrid.ItemsSource as System.Data.DataTable);
                // DefaultToGrid is cleared only when the preview grid holds a DataTable whose
                // default view has at least one row.
                if(dv != null && dv.DefaultView.Count > 0)
                {
                    ViewModel.DataInfo.DefaultToGrid = false;
                }
                // The edited DataInfo is copied into the test's DataInfo, so edits reach the test
                // only when the dialog is confirmed with OK.
                ViewModel.Test.DataInfo.CopyFrom(ViewModel.DataInfo);
                ViewModel.Test.DataEnabled = true;
                ViewModel.Test.SetTestDirty();
            }
            // This returns false for every prompt.
            return false;
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            // Detaches from the view model so the closed dialog no longer receives button-state
            // events.
            ViewModel.ButtonStateChanged -= ViewModelButtonStateChanged;
            base.OnPostPrompt(prompt, closeCancelled);
        }

        public override string Title
        {
            get { return "Bind test to data source"; }
        }

        public override string OverrideButtonText(DialogResult button)
        {
            if(button == DialogResult.OK)
            {
                return "Bind";
            }
            // Buttons other than OK get an empty string.
            return string.Empty;
        }
    }
}
