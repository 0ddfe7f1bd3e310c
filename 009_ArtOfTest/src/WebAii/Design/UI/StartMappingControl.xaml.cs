/*
 * Lets the user pick either a web URL or a WPF executable to start mapping, and keeps a
 * recent-items list for each choice. The constructor creates a StartMappingViewModel as
 * DataContext and listens to its property changes, which turn the OK button on or off. On OK,
 * OnPrePrompt moves the current selection to the top of the active tab's recent list, trims the
 * list, records the mapping mode and saves. Browsing checks that the chosen exe references
 * PresentationFramework. For an exe built on the .NET 2.0 runtime, WpfApplicationHelper can copy
 * it and write a config that makes the copy start on the v4.0.30319 runtime.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI.ElementExplorer.Models;
using Telerik.Windows.Controls.Navigation;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using WinForms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class StartMappingControl: ModalDialogContentBase
    {
        /// <summary>
        /// Cap for each recent list: after an insert at index 0 a full list holds 21 entries, so
        /// removing index 20 drops the oldest.
        /// </summary>
        private const int MAX_RECENT_ITEMS = 20;

        public StartMappingControl()
        {
            // Called before InitializeComponent, so these property grid styles are loaded before
            // the XAML is parsed.
            StylesLoader.LoadStylesForNonStandalone(this, "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml");
            
            InitializeComponent();

            // DataContext must be set before subscribing, because ViewModel reads it back and
            // would be null otherwise.
            DataContext = new StartMappingViewModel();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Yields null if DataContext is later replaced by an object of another type.
        /// </summary>
        public StartMappingViewModel ViewModel { get { return DataContext as StartMappingViewModel; } }

        #region ModalDialogContentBase

        /// <summary>
        /// Cancel returns at once and leaves the recent lists untouched; every path returns false.
        /// </summary>
        public override bool OnPrePrompt(WinForms.DialogResult prompt)
        {
            if (prompt == WinForms.DialogResult.Cancel) { return false; }
            // Tab 0 is the web tab; any other index takes the WPF branch.
            if (technologyTabs.SelectedIndex == 0)
            {
                // Case-insensitive match removes an existing entry so it is re-added on top, e.g.
                // [a, b, c] with b selected becomes [b, a, c] with no duplicate.
                var item = ViewModel.RecentWebIems.FirstOrDefault(x => x.Path.Equals(ViewModel.SelectedUrlHTTPBased, StringComparison.OrdinalIgnoreCase));
                if (item != null)
                {
                    ViewModel.RecentWebIems.Remove(item);
                }

                ViewModel.RecentWebIems.Insert(0, new RecentItemViewModel(ViewModel.SelectedUrlHTTPBased, false));
                // Example: 20 entries plus a new URL gives 21, and RemoveAt(20) discards the last
                // one.
                if (ViewModel.RecentWebIems.Count > MAX_RECENT_ITEMS)
                {
                    ViewModel.RecentWebIems.RemoveAt(MAX_RECENT_ITEMS);
                }

                // Records that the web tab was used; the WPF branch sets 1.
                ViewModel.MappingModeIndex = 0;
            }
            else
            {
                // Null entries are skipped here before Path is read.
                var item = ViewModel.RecentWpfIems.FirstOrDefault(x => x != null && x.Path.Equals(ViewModel.SelectedApp, StringComparison.OrdinalIgnoreCase));
                if (item != null)
                {
                    ViewModel.RecentWpfIems.Remove(item);
                }

                ViewModel.RecentWpfIems.Insert(0, new RecentItemViewModel(ViewModel.SelectedApp, true));
                if (ViewModel.RecentWpfIems.Count > MAX_RECENT_ITEMS)
                {
                    ViewModel.RecentWpfIems.RemoveAt(MAX_RECENT_ITEMS);
                }

                ViewModel.MappingModeIndex = 1;
            }

            // Persists the recent items whichever branch ran.
            ViewModel.SaveRecentItems();

            return false;
        }

        public override void OnPostPrompt(WinForms.DialogResult prompt, bool closeCancelled)
        {
        }

        public override string Title
        {
            get
            {
                return "Mapping";
            }
        }

        public override bool CanResize
        {
            get
            {
                return false;
            }
        }

        public override WinForms.DialogResult[] GetButtons()
        {
            return new WinForms.DialogResult[] { WinForms.DialogResult.OK, WinForms.DialogResult.Cancel };
        }

        public override string OverrideButtonText(WinForms.DialogResult button)
        {
            switch (button)
            {
                case WinForms.DialogResult.OK:
                    return "Start Mapping";
                case WinForms.DialogResult.Cancel:
                    return "Cancel";
                default:
                    return null;
            }
        }

        public override void InitializeButtonStates()
        {
            // OK starts disabled and is enabled only after a selection raises PropertyChanged.
            this.OnButtonStateChanged(WinForms.DialogResult.OK, false);
        }

        #endregion
        
        /// <summary>
        /// Only SelectedApp and SelectedUrl supply a value. Any other property name leaves url
        /// empty and disables OK, even when a selection exists.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string url = string.Empty;
            if (e.PropertyName == "SelectedApp")
            {
                url = ViewModel.SelectedApp;
            }
            else if (e.PropertyName == "SelectedUrl")
            {
                url = ViewModel.SelectedUrl;
            }

            var isValidUrlValue = !string.IsNullOrEmpty(url);
            OnButtonStateChanged(WinForms.DialogResult.OK, isValidUrlValue);
        }

        #region browse wpf application

        /// <summary>
        /// Lets the user choose an exe, checks whether it is a WPF application, and stores the
        /// resulting path in SelectedApp.
        /// </summary>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = ".exe";
            ofd.Filter = "WPF Applications (.exe)|*.exe";
            bool? result = ofd.ShowDialog();
            if (result == true)
            {
                bool validApplication = false;
                System.Reflection.Assembly assembly = null;
                try
                {
                    // Any load failure, such as a native executable, is swallowed and leaves
                    // assembly null, which leads to the warning below.
                    assembly = System.Reflection.Assembly.ReflectionOnlyLoadFrom(ofd.FileName);
                }
                catch { }

                if (assembly != null)
                {
                    foreach (System.Reflection.AssemblyName item in assembly.GetReferencedAssemblies())
                    {
                        // Substring match on each referenced assembly's full name; the first hit
                        // is enough.
                        if (item.FullName.Contains("PresentationFramework"))
                        {
                            validApplication = true;
                            break;
                        }
                    }
                }

                // The chosen path is still assigned to SelectedApp after the warning for an
                // invalid application.
                string executable = ofd.FileName;
                if (validApplication == false)
                {
                    MessageBoxes.ShowWarningDialog("It is not a valid Wpf Application!");
                }
                else
                {
                    // v2.0.50727 is the .NET 2.0 runtime image version, which also covers 3.x
                    // applications.
                    if (assembly.ImageRuntimeVersion == "v2.0.50727")
                    {

                        // Returns the copy's path, the original path if the user declines, or an
                        // empty string if copying fails; an empty string then disables OK.
                        executable = WpfApplicationHelper.GetValidApplicationPath(executable);
                    }
                }

                ViewModel.SelectedApp = executable;
            }
        }

        #endregion

        /// <summary>
        /// The delete button sits inside a recent-item template, so its DataContext is the item to
        /// remove.
        /// </summary>
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            var data = (sender as Telerik.Windows.Controls.RadButton).DataContext as RecentItemViewModel;
            if (data != null)
            {
                ViewModel.DeleteRecentItem(data);
            }
        }

        /// <summary>
        /// A double-click acts like pressing OK.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                base.OnDialogResultAction(WinForms.DialogResult.OK);
            }
        }
    }

    public class WpfApplicationHelper
    {
        /// <summary>
        /// On Yes, "app.exe" is copied to "app_WPF40Copy.exe" in the same directory, overwriting
        /// any earlier copy. An existing "app.exe.config" is copied alongside, and the copy's
        /// config is then forced to the 4.0 runtime. On No, the original path comes back unchanged.
        /// </summary>
        public static string GetValidApplicationPath(string file)
        {
            if (MessageBoxes.ShowErrorDialog(string.Format("Automating WPF 2.x/3.x application is not supported. Test Studio can create a copy of {0} running WPF 4.0 and automate that. Do you want to continue?", System.IO.Path.GetFileName(file)), WinForms.MessageBoxButtons.YesNo) == WinForms.DialogResult.Yes)
            {
                string wpf40File = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), System.IO.Path.GetFileNameWithoutExtension(file) + "_WPF40Copy" + System.IO.Path.GetExtension(file));
                
                try
                {
                    System.IO.File.Copy(file, wpf40File, true);
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBoxes.ShowErrorDialog(string.Format("No permisions to copy the file {0} to {1}!", System.IO.Path.GetFileName(file), System.IO.Path.GetDirectoryName(file)), WinForms.MessageBoxButtons.OK);
                    // Returning an empty string tells the caller no usable path exists.
                    return string.Empty;
                }
                catch (Exception)
                {
                    MessageBoxes.ShowErrorDialog(string.Format("Unable to copy the file {0} to {1}!", System.IO.Path.GetFileName(file), System.IO.Path.GetDirectoryName(file)), WinForms.MessageBoxButtons.OK);
                    return string.Empty;
                }
                
                // The config file name is the full exe name with ".config" appended.
                string appConfigFile = file + ".config";
                if (System.IO.File.Exists(appConfigFile))
                {
                    string wpf40ConfigFile = wpf40File + ".config";
                    System.IO.File.Copy(appConfigFile, wpf40ConfigFile, true);
                }
                UpdateAppConfigurationFile(wpf40File);
                return wpf40File;
            }

            return file;
        }

        /// <summary>
        /// Makes sure file + ".config" lists supportedRuntime v4.0.30319 as the first child of
        /// startup, creating the file or the startup element when absent.
        /// </summary>
        public static void UpdateAppConfigurationFile(string file)
        {
            string appConfigFile = file + ".config";
            if (System.IO.File.Exists(appConfigFile))
            {
                System.Configuration.ConfigXmlDocument doc = new System.Configuration.ConfigXmlDocument();
                // With no resolver, external resources referenced by the XML are not fetched on
                // load.
                doc.XmlResolver = null;
                doc.Load(appConfigFile);

                System.Xml.XmlNode configuration = doc.SelectSingleNode("configuration");

                System.Xml.XmlNode startup = configuration.SelectSingleNode("startup");
                //if the node doesn't exist we create it
                if (startup == null)
                {
                    startup = doc.CreateElement("startup");
                    configuration.AppendChild(startup);
                }

                System.Xml.XmlNode net4Runtime = startup.SelectSingleNode("supportedRuntime[@version='v4.0.30319']");
                //if the net 4 runtime doesn't exist or it exist but is not the first one we need to add it in the correct one
                if (net4Runtime == null || net4Runtime != startup.FirstChild)
                {
                    System.Xml.XmlElement supportedRuntime = doc.CreateElement("supportedRuntime");
                    System.Xml.XmlAttribute version = doc.CreateAttribute("version");
                    version.Value = "v4.0.30319";
                    supportedRuntime.Attributes.Append(version);

                    if (startup.ChildNodes.Count > 0)
                    {
                        startup.InsertBefore(supportedRuntime, startup.FirstChild);
                    }
                    else
                    {
                        startup.AppendChild(supportedRuntime);
                    }

                    doc.Save(appConfigFile);
                }
            }
            else  // if the file doesn't exist we create it
            {
                // No config exists, so a minimal configuration/startup/supportedRuntime tree is
                // built and saved.
                System.Configuration.ConfigXmlDocument doc = new System.Configuration.ConfigXmlDocument();
                System.Xml.XmlElement configuration = doc.CreateElement("configuration");
                System.Xml.XmlElement startup = doc.CreateElement("startup");
                System.Xml.XmlElement supportedRuntime = doc.CreateElement("supportedRuntime");
                System.Xml.XmlAttribute version = doc.CreateAttribute("version");
                version.Value = "v4.0.30319";
                supportedRuntime.Attributes.Append(version);
                startup.AppendChild(supportedRuntime);
                configuration.AppendChild(startup);
                doc.AppendChild(configuration);
                doc.Save(appConfigFile);
            }
        }
    }
}
