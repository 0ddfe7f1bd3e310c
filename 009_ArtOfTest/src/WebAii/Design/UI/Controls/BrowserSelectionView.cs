using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Binding = System.Windows.Data.Binding;
using CheckBox = System.Windows.Controls.CheckBox;
using ListBox = System.Windows.Controls.ListBox;
using TextBox = System.Windows.Controls.TextBox;

namespace ArtOfTest.WebAii.Design.UI.Controls
{
    /// <summary>
    /// The dialog that asks for the browser to record or run with (BrowserSelectionUtils.GetUserSelectedBrowserType
    /// shows it in BaseUI's ModalWindow): the URL to start recording at, the browsers of BrowserSelectionModel, and
    /// whether to calibrate the browser and keep the choice. OK is enabled once a browser is chosen and, where a URL
    /// must be entered, the URL is valid.
    /// </summary>
    public class BrowserSelectionView : ModalDialogContentBase
    {
        /// <summary>
        /// What the browser is chosen for.
        /// </summary>
        public enum DialogModes
        {
            Recording,
            Execution,
        }

        private readonly bool mustEnterUrl;

        public BrowserSelectionView(DialogModes mode, bool isExecutionMode, string navigateUrl)
        {
            Model = new BrowserSelectionModel();
            Model.SetMode(mode, isExecutionMode, navigateUrl);
            // The URL box stays while the user types, even after the URL is no longer empty.
            mustEnterUrl = Model.ShouldEnterNavigateUrl;
            DataContext = Model;

            StackPanel panel = new StackPanel { Margin = new Thickness(10), MinWidth = 320 };
            TextBlock header = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 8) };
            header.SetBinding(TextBlock.TextProperty, new Binding(nameof(BrowserSelectionModel.HeaderText)));
            panel.Children.Add(header);

            if (mustEnterUrl)
            {
                TextBox url = new TextBox { Margin = new Thickness(0, 0, 0, 8) };
                url.SetBinding(TextBox.TextProperty, new Binding(nameof(BrowserSelectionModel.NavigateURL))
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    ValidatesOnDataErrors = true
                });
                panel.Children.Add(url);
            }

            ListBox browsers = new ListBox { DisplayMemberPath = nameof(BrowserSelectionOption.Text), Margin = new Thickness(0, 0, 0, 8) };
            browsers.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(BrowserSelectionModel.Browsers)));
            browsers.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(BrowserSelectionModel.SelectedBrowser)) { Mode = BindingMode.TwoWay });
            Style itemStyle = new Style(typeof(ListBoxItem));
            itemStyle.Setters.Add(new Setter(IsEnabledProperty, new Binding(nameof(BrowserSelectionOption.IsEnabled))));
            browsers.ItemContainerStyle = itemStyle;
            panel.Children.Add(browsers);

            CheckBox calibrate = new CheckBox { Content = "Calibrate the browser", Margin = new Thickness(0, 0, 0, 4) };
            calibrate.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(BrowserSelectionModel.CalibrateBrowserOption)) { Mode = BindingMode.TwoWay });
            calibrate.SetBinding(VisibilityProperty, new Binding(nameof(BrowserSelectionModel.BrowserCalibrated)));
            panel.Children.Add(calibrate);

            CheckBox save = new CheckBox { Content = "Remember my choice" };
            save.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(BrowserSelectionModel.SaveBrowserOption)) { Mode = BindingMode.TwoWay });
            save.SetBinding(VisibilityProperty, new Binding(nameof(BrowserSelectionModel.SaveChoiceCheckBoxVisibility)));
            panel.Children.Add(save);

            Content = panel;
            Model.PropertyChanged += Model_PropertyChanged;
        }

        public BrowserSelectionModel Model { get; private set; }

        public override string Title
        {
            get { return Model.CurrentMode == DialogModes.Recording ? "Record" : "Execute"; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.OK, DialogResult.Cancel };
        }

        public override void InitializeButtonStates()
        {
            OnButtonStateChanged(DialogResult.OK, CanConfirm);
        }

        private bool CanConfirm
        {
            get
            {
                return Model.SelectedBrowser != null && Model.SelectedBrowser.IsEnabled
                    && (!mustEnterUrl || Model[nameof(BrowserSelectionModel.NavigateURL)] == null);
            }
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BrowserSelectionModel.SelectedBrowser) || e.PropertyName == nameof(BrowserSelectionModel.NavigateURL))
            {
                OnButtonStateChanged(DialogResult.OK, CanConfirm);
            }
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            Model.PropertyChanged -= Model_PropertyChanged;
            // A URL the user typed goes to the front of the recent URLs.
            if (prompt == DialogResult.OK && mustEnterUrl)
            {
                Model.AddToRecentUrls(Model.NavigateUrlHTTPBased);
                Model.SaveRecentUrls();
            }
        }
    }
}
