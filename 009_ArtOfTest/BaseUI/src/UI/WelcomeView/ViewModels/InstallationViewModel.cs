using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.BaseUI.UI.WelcomeView.ViewModels
{
    /// <summary>
    /// The installation page of the settings window (shown when the product is hosted in another program rather
    /// than standalone): the product's version and the folder it is installed in. It has nothing to save, so it is
    /// always valid.
    /// </summary>
    public class InstallationViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        private UserControl view;

        /// <param name="isStandaloneHost">Whether the product runs as the standalone program.</param>
        public InstallationViewModel(bool isStandaloneHost)
        {
            IsStandaloneHost = isStandaloneHost;
            Assembly product = Assembly.GetEntryAssembly() ?? typeof(InstallationViewModel).Assembly;
            Version = product.GetName().Version.ToString();
            InstallationFolder = Path.GetDirectoryName(typeof(InstallationViewModel).Assembly.Location);
        }

        public bool IsStandaloneHost { get; private set; }

        public string Version { get; private set; }

        public string InstallationFolder { get; private set; }

        public string Heading
        {
            get { return "Installation"; }
        }

        public bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// Made on first use, as the window shows the page.
        /// </summary>
        public UserControl View
        {
            get
            {
                if (view == null)
                {
                    StackPanel panel = new StackPanel { Margin = new Thickness(10) };
                    panel.Children.Add(new TextBlock { Text = (IsStandaloneHost ? "Standalone installation" : "Hosted installation"), FontWeight = FontWeights.Bold });
                    panel.Children.Add(new TextBlock { Text = "Version: " + Version, Margin = new Thickness(0, 6, 0, 0) });
                    panel.Children.Add(new TextBlock { Text = "Installed in: " + InstallationFolder, Margin = new Thickness(0, 6, 0, 0) });
                    view = new UserControl { Content = panel, DataContext = this };
                }

                return view;
            }
        }
    }
}
