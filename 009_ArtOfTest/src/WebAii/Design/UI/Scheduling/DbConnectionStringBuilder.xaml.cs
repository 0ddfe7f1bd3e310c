using static ArtOfTest.WebAii.Design.Execution.Scheduling.Communicator;
using System;
using System.Data;
using System.Data.Sql;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DialogResult = System.Windows.Forms.DialogResult;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Represents a UserControl that is able to create a database from
    /// the provided options from the user.
    /// </summary>
    public partial class DbConnectionStringBuilder : UserControl, ArtOfTest.Common.Design.UI.IModalUIContent
    {
        System.ComponentModel.BackgroundWorker worker;
        DataBases dbType;

        /// <summary>
        /// Prepares the component and perform a database search for SQL Servers.
        /// </summary>
        public DbConnectionStringBuilder()
        {
            InitializeComponent();
            CheckCreateButtonState();
            // This placeholder sits at index 0 and is removed once the network search ends, so
            // nothing may be inserted before it.
            serversCombo.Items.Add("-= Loading... =-");

            // Show all available SQL servers in network.
            ThreadPool.QueueUserWorkItem(new WaitCallback(FindAllSQLServers));
        }

        /// <summary>
        /// Searches the entire network for SQl Servers.
        /// </summary>
        /// <param name="target"></param>
        protected void FindAllSQLServers(object target)
        {
            try
            {
                // Network enumeration can be slow or fail, so it runs on a pool thread; on failure
                // the placeholder stays in the list.
                DisplayData();
            }
            catch { } // Do not need to handle any exceptions.
        }

        private void DisplayData()
        {
            DataTable table = SqlDataSourceEnumerator.Instance.GetDataSources();
            foreach (DataRow row in table.Rows)
            {
                // Only rows with an instance name are listed, as "server\instance"; servers with
                // only a default instance are skipped.
                if (!string.IsNullOrEmpty(row[1].ToString()))
                    Dispatcher.Invoke((Action)(() =>
                    {
                        serversCombo.Items.Add(row[0] + @"\" + row[1]);
                    }));
           }
           Dispatcher.Invoke((Action)(() =>
           {
               // Removes the "Loading..." entry, relying on it still being first.
               serversCombo.Items.RemoveAt(0);
           }));
        }

        /// <summary>
        /// An event that clients can use to be notified whenever a database was created.
        /// </summary>
        /// <remarks>
        /// The <see cref="OnDatabaseCreated()"/> method raises this event.
        /// </remarks>
        public event EventHandler<EventArgs> DatabaseCreated;

        /// <summary>
        /// Raises the <see cref="DatabaseCreated"/> event.
        /// </summary>
        public void OnDatabaseCreated()
        {
            // Copies the delegate first so a handler removed on another thread cannot leave a null
            // between check and call.
            EventHandler<EventArgs> handler = DatabaseCreated;

            if (handler != null)
                handler(this, new EventArgs());
        }

       #region User Control Overrides
        /// <summary>
        /// Fills the list with available database types.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The combo lists enum names, which CreateConnectionString parses back, so renaming an
            // enum value changes both the shown text and the parse.
            dbCombo.ItemsSource = Enum.GetNames(typeof(DataBases));
        }

        /// <summary>
        /// Checks if any text field has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckText(object sender, RoutedEventArgs e)
        {
            CheckCreateButtonState();
        }

        /// <summary>
        /// Helper method that determine if a user can press the Create button
        /// by checking that all required fields are filled in.
        /// </summary>
        private void CheckCreateButtonState()
        {
            // If windows authentication is selected
            if (intSecCB.IsChecked.Value)
            {
                // Check if fields are provided.
                if (dbCombo.SelectedItem != null &&
                    !String.IsNullOrEmpty(serversCombo.Text) &&
                    !String.IsNullOrEmpty(dbNameTB.Text))
                    btnCreate.IsEnabled = true;
                else
                    btnCreate.IsEnabled = false;
            }
            else
            {
                // Check if fields are provided, including username and
                // password fields.
                if (dbCombo.SelectedItem != null &&
                    !String.IsNullOrEmpty(serversCombo.Text) &&
                    !String.IsNullOrEmpty(dbNameTB.Text) &&
                    !String.IsNullOrEmpty(usernameTB.Text) &&
                    !String.IsNullOrEmpty(passwordTB.Password))
                    btnCreate.IsEnabled = true;
                else
                    btnCreate.IsEnabled = false;
            }
        }

        /// <summary>
        /// Helper method that creates the connection string based on the database type selected.
        /// </summary>
        /// <returns>the connection string.</returns>
        private string CreateConnectionString()
        {
            string strConn = string.Empty;

            // Also stores dbType, which CreateDataBase later reads on the worker thread; this must
            // run before the worker starts.
            dbType = (DataBases)Enum.Parse(typeof(DataBases), dbCombo.SelectedItem.ToString(), true);

            // An enum value with no case here leaves the string empty, and that empty string is
            // still sent on.
            switch (dbType)
            {
                case DataBases.MSSQL:
                    strConn = new AdoConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.Azure:
                    strConn = new AzureConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.Firebird:
                    strConn = new FirebirdConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.MySQL:
                    strConn = new MySqlConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.Oracle:
                    strConn = new OracleConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.SqlAnywhere:
                    strConn = new SqlAnywhereConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.SqlCe:
                    strConn = new SqlCeConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.SQLite:
                    strConn = new SQLiteConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
                case DataBases.VistaBd:
                    strConn = new VistaDbConnectionStringProvider().GetConnectionString(serversCombo.Text, dbNameTB.Text, usernameTB.Text, passwordTB.Password,
                                                                               intSecCB.IsChecked.Value.ToString(), string.Empty);
                    break;
            }
            return strConn;
        }


        /// <summary>
        /// Since the remote object is not created at this time the connection string fro the remote 
        /// provider can be the same as the local one (used for creating the database).
        /// </summary>
        /// <param name="connectionStr"></param>
        /// <param name="dbType"></param>
        protected bool OpenChannelToHost(string connectionStr, int dbType)
        {
            try
            {
                string errorMessage;

                // Create communication channel.
                var success = ConfigProxy.CreateDataBase(connectionStr, dbType, out errorMessage);
                // Success and failure are both reported by a message box shown from the worker
                // thread that calls this.
                var message = (success) ? "The database is created!" : errorMessage;
                MessageBox.Show(message);
                return success;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Increase user convenience by removing redundant information entering by disabling
        /// fields that are not necessary.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void intSecCB_Checked(object sender, RoutedEventArgs e)
        {
            // Windows authentication makes the user name and password unnecessary, so their grid
            // is dimmed and disabled.
            security.IsEnabled = false;
            security.Opacity = 0.5;
            CheckCreateButtonState();
        }

        /// <summary>
        /// Increase user convenience by removing redundant information entering by disabling
        /// fields that are not necessary.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void intSecCB_Unchecked(object sender, RoutedEventArgs e)
        {
            security.IsEnabled = true;
            security.Opacity = 1;
            CheckCreateButtonState();
        }
        #endregion

        #region Implemented Methods from IModalUIContent
        /// <summary>
        /// Not Used.
        /// </summary>
        public bool OnPrePrompt(DialogResult prompt)
        {
            return true;
        }

        /// <summary>
        /// Not Used.
        /// </summary>
        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            
        }

        string ArtOfTest.Common.Design.UI.IModalUIContent.Title
        {
            get { return "Configure Scheduling Server"; }
        }

        bool ArtOfTest.Common.Design.UI.IModalUIContent.CanResize
        {
            get { return false; }
        }

        DialogResult[] ArtOfTest.Common.Design.UI.IModalUIContent.GetButtons()
        {
            // No dialog buttons are supplied; this control offers its own Create, Import and
            // Export buttons.
            return null;
        }

        string ArtOfTest.Common.Design.UI.IModalUIContent.OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }

        public event ArtOfTest.Common.Design.UI.ButtonStateChangedEventHandler ButtonStateChanged;

        void ArtOfTest.Common.Design.UI.IModalUIContent.InitializeButtonStates()
        {
        }
        #endregion

        #region BackGround Worker and Related Method
        /// <summary>
        /// Models the action that should happen when the create button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            BusyState(true);

            // Setup worker to spawn new thread
            worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // The connection string is built here on the UI thread because it reads the controls,
            // which the worker thread must not touch.
            worker.RunWorkerAsync(CreateConnectionString());
        }

        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Result is always a bool because OpenChannelToHost catches every exception.
            if ((bool)e.Result)
                OnDatabaseCreated();

            BusyState(false);
        }

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread; it reads only the argument and the dbType field, not any
            // control.
            e.Result = CreateDataBase(e.Argument.ToString());
        }

        private void BusyState(bool setBusy)
        {
            busyInd.IsBusy = setBusy;
            Cursor = setBusy ? System.Windows.Input.Cursors.Wait : null;
        }

        /// <summary>
        /// Helper method which actually creates the scheduling database.
        /// </summary>
        /// <param name="connectionString"></param>
        private bool CreateDataBase(string connectionString)
        {
            return OpenChannelToHost(connectionString, (int)dbType);
        }
        #endregion

        private void serversCombo_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Typed text in the editable combo does not raise a change event wired here, so key
            // release refreshes the Create button.
            this.CheckText(null, null);
        }

        private void importBtn_Click(object sender, RoutedEventArgs e)
        {
            ConfigMigrator.ImportConfig();
        }

        private void exportBtn_Click(object sender, RoutedEventArgs e)
        {
            ConfigMigrator.ExportConfig();
        }
    }
}
