/*
 * Dialog content for editing a test list's Settings in three property tabs. General binds the
 * whole object, Web binds settings.Web (which TestListTabModel wraps), and Wpf binds settings.Wpf.
 * Initialize must be called before the dialog is shown, because the checkbox and combo box
 * handlers dereference settings.Web. Those handlers write into the given Settings at once, so
 * their changes remain in that object even if the dialog is cancelled. Only OK hands the object to
 * the parent view, and the Web tab's validation state enables or disables the OK button.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System.Linq;

using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    /// <summary>
    /// Interaction logic for EditTestListSettings.xaml
    /// </summary>
    public partial class EditTestListSettings : ModalDialogContentBase
    {
        ITestListView parent;
        Settings settings;
        public EditTestListSettings()
        {
            // The theme dictionaries are added before InitializeComponent, so they are already
            // present when the XAML content is built.
            StylesLoader.LoadStylesForNonStandalone(this,
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ButtonStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ScrollViewer.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/MenuStyles.xaml",
                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml");
            InitializeComponent();
        }

        public void Initialize(ITestListView parent, Settings settings)
        {
            this.parent = parent;
            this.settings = settings;
            var settingsTabs = new List<TestListTabModel>();
            var settingsTab = new TestListTabModel();
            settingsTab.Header = "General";
            settingsTab.BindObject = settings;
            settingsTabs.Add(settingsTab);

            var webTab = new TestListTabModel();

            webTab.Header = "Web";
            webTab.BindObject = settings.Web;
            // Only the Web tab reports validation; the General and Wpf tabs never change the OK
            // button's state.
            webTab.ValidationChanged += wTab_ValidationChanged;
            settingsTabs.Add(webTab);

            var wpfTab = new TestListTabModel();

            wpfTab.Header = "Wpf";
            wpfTab.BindObject = settings.Wpf;

            settingsTabs.Add(wpfTab);
            tabControl1.ItemsSource = settingsTabs;
        }
        public Settings Settings
        {
            get { return settings; }
        }

        private void wTab_ValidationChanged(bool isValid)
        {
            // Enables OK when the wrapped web settings are valid and disables it otherwise, so
            // invalid web settings cannot be confirmed.
            OnButtonStateChanged(System.Windows.Forms.DialogResult.OK, isValid);
        }

        public override void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            // Cancel or any other result skips the update. A null parent means nothing is pushed
            // back, although the Settings object itself may already have been changed.
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                if (parent != null)
                {
                    parent.UpdateTestListSettings(settings);
                }
            }

        }

        public override string Title
        {
            get
            {
                return "Edit Test List Settings";
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // An indeterminate (null) check state leaves IsProfilingExecution as it was.
            if (cb.IsChecked.HasValue)
            {
                settings.Web.IsProfilingExecution = cb.IsChecked.Value;
            }
        }

        private void BrowserComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // The items are enum member names, and the selection is written back by parsing that
            // name, e.g. the item "Chrome" becomes BrowserExecutionType.Chrome.
            List<string> browserExcecutionTypes = Enum.GetNames(typeof(BrowserExecutionType)).ToList();
            // NotSet (the older None) is not a real browser choice, so it is removed from the list.
            browserExcecutionTypes.Remove(BrowserExecutionType.NotSet.ToString());
            cb.ItemsSource = browserExcecutionTypes;
            // If the current browser is NotSet, its name is not in the list, so the combo box
            // starts with nothing selected.
            cb.SelectedItem = Enum.GetName(typeof(BrowserExecutionType), settings.Web.Browser);
            // Subscribed after the initial selection is set, so loading the control does not write
            // the same value back into the settings.
            cb.SelectionChanged += (s, a) =>
            {
                settings.Web.Browser = (BrowserExecutionType)Enum.Parse(typeof(BrowserExecutionType), cb.SelectedItem.ToString());
            };
        }

        private void RadPropertyGrid_AutoGeneratingPropertyDefinition(object sender, AutoGeneratingPropertyDefinitionEventArgs e)
        {
            // Exceptions thrown by property setters while updating from the grid are reported as
            // validation errors on the edited field.
            PropertyDefinition pd = e.PropertyDefinition;
            (pd.Binding as System.Windows.Data.Binding).ValidatesOnExceptions = true;
        }
    }
}
