/*
 * Exposes the General page of the user settings as bindable properties that read and write
 * straight through to a shared UserSettings instance. Most setters notify only when the value
 * differs; the story board setters notify on every set, and SilverlightConnectTimeout never
 * notifies. Two lazily created commands exist. One picks a default WPF application with a file
 * dialog. The other launches the HTTP proxy executable to install its certificate.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Messaging.Http;

using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;

namespace ArtOfTest.WebAii.Design.UI
{
    public class GeneralViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        /// <summary>
        /// Every property dereferences this instance, so the constructor assigns it before building
        /// the view.
        /// </summary>
        readonly UserSettings userSettings;
        public GeneralViewModel(UserSettings userSettings)
        {
            // Create UI and initialize.
            this.userSettings = userSettings;                        
            View = new GeneralView(this);           
        }       

        public string Heading
        {
            get { return "General"; }
        }

        public System.Windows.Controls.UserControl View { get; private set; }

        /// <summary>
        /// Always true, so this page never reports itself invalid.
        /// </summary>
        public bool IsValid
        {
            get { return true; }
        }

        public string DefaultWPFApplication
        {
            get { return userSettings.DefaultWPFApplication; }
            set
            {
                if (userSettings.DefaultWPFApplication != value)
                {
                    userSettings.DefaultWPFApplication = value;
                    OnPropertyChanged("DefaultWPFApplication");
                }
            }
        }

        public int SilverlightConnectTimeout
        {
            get { return userSettings.SilverlightConnectTimeout; }
            // Writes through without a change notification, so other bindings to this value are
            // not refreshed by a set made here.
            set { userSettings.SilverlightConnectTimeout = value; }
        }

        #region Story board generation

        public bool IsStoryBoardCapturingEnabled
        {
            get { return userSettings.IsStoryBoardCapturingEnabled; }
            set
            {
                // Unlike the setters further down, this writes and notifies even when the value is
                // unchanged.
                userSettings.IsStoryBoardCapturingEnabled = value;
                OnPropertyChanged("IsStoryBoardCapturingEnabled");
            }
        }

        public int ImageScalePercentage
        {
            get { return userSettings.ImageScalePercentage; }
            set
            {
                userSettings.ImageScalePercentage = value;
                OnPropertyChanged("ImageScalePercentage");
            }
        }

        CommandHandler setDefaultAppCommand;
        public CommandHandler SetDefaultAppCommand
        {
            get
            {
                return setDefaultAppCommand ??
                    (setDefaultAppCommand = new CommandHandler(param =>
                    {
                        Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
                        dialog.DefaultExt = ".exe";
                        dialog.Filter = ".WPF Application (.exe)|*.exe";
                        // ShowDialog returns a nullable bool; only an explicit true assigns the
                        // file, and it goes through DefaultWPFApplication so the change is stored
                        // and announced.
                        if (dialog.ShowDialog() == true)
                        {
                            DefaultWPFApplication = dialog.FileName;
                        }
                    }));
            }
        }


        CommandHandler registerCommand;

        public CommandHandler RegisterCommand
        {
            get
            {
                return registerCommand ??
                    (registerCommand = new CommandHandler(param =>
                    {
                        try
                        {
                            // Runs the proxy executable directly, not through the shell, with its
                            // install-certificate argument and no console window.
                            var startInfo = new ProcessStartInfo(HttpProxyConstants.ExecutablePath(), HttpProxyConstants.InstallCertificateArg) 
                            { UseShellExecute = false, CreateNoWindow = true };
                            // Process.Start does not wait, so only a failure to start reaches the
                            // catch below; the process's exit code is not checked.
                            Process.Start(startInfo);
                        }
                        catch (Exception ex)
                        {
                            // The error is both traced and shown to the user; the command itself
                            // does not throw.
                            TraceInfo.TestStudio.ReportException(ex);
                            MessageBoxes.ShowErrorDialog(ex.Message);
                        }
                    }));
            }
        }

        public bool UseHttpProxy
        {
            get { return userSettings.UseHttpProxy; }
            set
            {
                // This and the following settings compare first, then write and notify, so setting
                // the same value again raises no event.
                if (userSettings.UseHttpProxy != value)
                {
                    userSettings.UseHttpProxy = value;
                    OnPropertyChanged("UseHttpProxy");
                }
            }
        }

        public bool TrackActiveFile
        {
            get { return userSettings.TrackActiveFile; }
            set
            {
                if (userSettings.TrackActiveFile != value)
                {
                    userSettings.TrackActiveFile = value;
                    OnPropertyChanged("TrackActiveFile");
                }
            }
        }

        public bool WebComponents
        {
            get { return userSettings.WebComponents; }
            set
            {
                if (userSettings.WebComponents != value)
                {
                    userSettings.WebComponents = value;
                    OnPropertyChanged("WebComponents");
                }
            }
        }

        public bool PreserveProjectState
        {
            get { return userSettings.PreserveProjectState; }
            set
            {
                if (userSettings.PreserveProjectState != value)
                {
                    userSettings.PreserveProjectState = value;
                    OnPropertyChanged("PreserveProjectState");
                }
            }
        }

        #endregion
    }
}
