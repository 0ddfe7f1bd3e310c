/*
 * Dialog that configures this client machine against a scheduling server. It loads the server URL,
 * the output root folder and the client service URL from an IConfigurationService. A
 * ServiceUrlParser keeps the host-name and port boxes in step with the URL box. On Register, the
 * values are written back and the machine is registered. SetServerContext and SetFindServerContext
 * hide parts of the UI; the second also reduces Register to a connection check. The outcome is
 * reported through DialogResult.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Scheduling.ClientMachine.Controls
{
    public partial class ConnectDialog : RadWindow
    {
        #region Members

        private IConfigurationService controller;
        /// <summary>
        /// The parser is reloaded from urlTB before each edit, so text typed straight into the URL
        /// box is not lost.
        /// </summary>
        private ServiceUrlParser parser;
        /// <summary>
        /// Set only by SetFindServerContext. When true, Register stops after the connection check
        /// and skips the client URL, the folder and the registration.
        /// </summary>
        private bool isFindServerContext;

        #endregion

        #region Constructor

        public ConnectDialog(IConfigurationService controller)
        {
            this.controller = controller;

            this.InitializeComponent();

            this.ccs.ViewModel.ServerUrl = this.controller.GetSchedulingServerUrl();
            this.ofs.FolderPath = this.controller.GetRootFolder();

            string url = this.controller.GetServiceUrl();
            parser = new ServiceUrlParser(url);

            this.urlTB.Text = url;
            this.tbName.Text = parser.HostName;
            this.tbPort.Text = parser.Port;
        }

        #endregion

        #region Methods

        internal void SetServerContext()
        {
            this.ccs.Visibility = System.Windows.Visibility.Collapsed;
            this.clientInfoExpander.Visibility = System.Windows.Visibility.Collapsed;
            // With the connection panel and the client info hidden, the dialog is narrowed to a
            // fixed width of 320.
            this.Width = 320;
        }

        internal void SetFindServerContext()
        {
            this.clientInfoExpander.Visibility = System.Windows.Visibility.Collapsed;
            this.ofs.Visibility = System.Windows.Visibility.Collapsed;
            this.isFindServerContext = true;
        }

        private void registerButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // If storing the server URL fails, none of the later steps run and the dialog stays
            // open.
            if (controller.SetSchedulingServerUrl(this.ccs.ViewModel.ServerUrl))
            {
                if (controller.IsClientConnectedToServer())
                {
                    if (isFindServerContext)
                    {
                        this.Close();
                        this.DialogResult = true;
                    }
                    else
                    {
                        // The steps run in this order: client URL, absolute-path check, root
                        // folder, registration. Each failure shows an error and returns without
                        // setting DialogResult, so the user can correct the input. The client URL
                        // is already saved by the time the path check runs.
                        string tempFolderPath = ofs.FolderPath;
                        if (!controller.SetServiceUrl(this.urlTB.Text))
                        {
                            MessageBoxes.ShowErrorDialog("Unable to set Client Url!");
                            return;
                        }

                        // A relative path such as "Output" is rejected, while "C:\Output" passes.
                        if (!Path.IsPathRooted(tempFolderPath))
                        {
                            MessageBoxes.ShowErrorDialog("The Output path should be absolute!");
                            return;
                        }
                        
                        try
                        {
                            string error = string.Empty;
                            if (!controller.SetRootFolder(tempFolderPath, out error))
                            {
                                MessageBoxes.ShowErrorDialog(error);
                                return;
                            }

                            // The machine description comes from
                            // MachineInfoResolver.MachineInstance. On failure, error holds the
                            // controller's message for display.
                            if (controller.RegisterCurrentMachine(out error, MachineInfoResolver.MachineInstance))
                            {
                                MessageBox.Show("The machine has been successfully registered for scheduling test runs!");
                                this.DialogResult = true;
                                this.Close();
                            }
                            else
                            {
                                MessageBoxes.ShowErrorDialog("Registering machine failed! Error: " + error);
                                this.DialogResult = false;
                            }
                        }
                        catch (Exception exc)
                        {
                            MessageBoxes.ShowErrorDialog("Cannot register machine: " + exc.Message);
                            this.DialogResult = false;
                        }
                    }
                }
                else
                {
                    // The server URL was accepted, but the client is not connected to the server.
                    MessageBox.Show("Unable to connect",
                        "Error",
                        MessageBoxButton.OK,
                        MessageBoxImage.Stop);

                    this.DialogResult = false;
                }
            }
        }

        private void tbName_KeyUp(object sender, KeyEventArgs e)
        {
            string url = this.urlTB.Text;

            // The URL box text is reparsed first, then only the host part is replaced, and the
            // rebuilt URL is written back.
            parser.Url = url;
            parser.UpdateHostName(this.tbName.Text);

            this.urlTB.Text = parser.Url;
        }

        private void tbPort_KeyUp(object sender, KeyEventArgs e)
        {
            string url = this.urlTB.Text;

            parser.Url = url;
            // If UpdateHostPort throws, the URL box keeps its previous text and the error is
            // shown. Because this runs on every key release, the error repeats while the port text
            // stays invalid.
            try
            {
                parser.UpdateHostPort(this.tbPort.Text);

                this.urlTB.Text = parser.Url;
            }
            catch (Exception exc)
            {
                MessageBoxes.ShowErrorDialog("Unable to set port: " + exc);
            }
        }

        private void cancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        #endregion
    }
}
