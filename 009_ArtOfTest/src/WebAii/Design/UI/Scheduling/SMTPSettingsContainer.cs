namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using ArtOfTest.Common.Design.UI;
    using ArtOfTest.WebAii.Design.Execution.Scheduling;

    /// <summary>
    /// The mail server settings of the scheduling server (declared nowhere, written from SMTPSettingsControl, which
    /// shows it in its drop-down): the address, port, user, password, subject and SSL of the server that mails the
    /// results, read from the configuration service and given back to it, which connects to the mail server with
    /// them before it keeps them.
    /// </summary>
    public class SMTPSettingsContainer : UserControl
    {
        private readonly TextBox _address = new TextBox();
        private readonly TextBox _port = new TextBox();
        private readonly TextBox _username = new TextBox();
        private readonly PasswordBox _password = new PasswordBox();
        private readonly TextBox _subject = new TextBox();
        private readonly CheckBox _useSsl = new CheckBox { Content = "Use SSL" };
        private SmtpSettings _settings;

        /// <summary>
        /// The configuration service kept the settings.
        /// </summary>
        public event EventHandler SmtpSaved;

        public SMTPSettingsContainer()
        {
            var grid = new Grid { Margin = new Thickness(4) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, "SMTP server:", _address);
            AddRow(grid, "Port:", _port);
            AddRow(grid, "User name:", _username);
            AddRow(grid, "Password:", _password);
            AddRow(grid, "Subject:", _subject);
            AddRow(grid, string.Empty, _useSsl);
            var save = new Button { Content = "Save", HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
            save.Click += (s, e) => Save();
            AddRow(grid, string.Empty, save);
            Content = grid;
        }

        private static void AddRow(Grid grid, string label, FrameworkElement editor)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var text = new TextBlock { Text = label, Margin = new Thickness(0, 2, 6, 2), VerticalAlignment = VerticalAlignment.Center };
            Grid.SetRow(text, row);
            grid.Children.Add(text);
            editor.Margin = new Thickness(0, 2, 0, 2);
            Grid.SetRow(editor, row);
            Grid.SetColumn(editor, 1);
            grid.Children.Add(editor);
        }

        /// <summary>
        /// Shows the settings the configuration service keeps (empty when it keeps none).
        /// </summary>
        public void InitializeController()
        {
            try
            {
                _settings = Communicator.ConfigProxy.GetSmtpSettings();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to read the SMTP settings: " + ex.Message);
            }

            _settings = _settings ?? new SmtpSettings { Id = Guid.NewGuid(), Port = 25 };
            _address.Text = _settings.Address;
            _port.Text = _settings.Port.ToString();
            _username.Text = _settings.Username;
            _password.Password = _settings.Password;
            _subject.Text = _settings.Subject;
            _useSsl.IsChecked = _settings.UseSsl;
        }

        private void Save()
        {
            int port;
            if (string.IsNullOrWhiteSpace(_address.Text) || !int.TryParse(_port.Text, out port) || port <= 0 || port > 65535)
            {
                MessageBoxes.ShowErrorDialog("Please enter the SMTP server and a port between 1 and 65535.");
                return;
            }

            _settings = _settings ?? new SmtpSettings { Id = Guid.NewGuid() };
            _settings.Address = _address.Text.Trim();
            _settings.Port = port;
            _settings.Username = _username.Text;
            _settings.Password = _password.Password;
            _settings.Subject = _subject.Text;
            _settings.UseSsl = _useSsl.IsChecked == true;

            try
            {
                if (!Communicator.ConfigProxy.ConnectSmtpClient(_settings))
                {
                    MessageBoxes.ShowErrorDialog("Unable to connect to the SMTP server with these settings.");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to save the SMTP settings: " + ex.Message);
                return;
            }

            SmtpSaved?.Invoke(this, EventArgs.Empty);
        }
    }
}
