// BindTestViewModel is declared in no file of the first commit: written from its callers (the test binding dialog
// BindTest and DataHelper.BindTest).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI.DataSources.ViewModels
{
    /// <summary>
    /// What the test binding dialog edits: a copy of the test's data binding (copied into the test on Bind), the
    /// project's data sources to bind to, and whether Bind can be pressed (a data source is chosen).
    /// </summary>
    internal class BindTestViewModel : INotifyPropertyChanged
    {
        private readonly Dispatcher dispatcher;
        private DataSourceItem selectedDataSource;

        public BindTestViewModel(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
            DataSources = new List<DataSourceItem>();
            DataInfo = new DataInfo();
        }

        /// <summary>
        /// Raised with a dialog button and whether it can be pressed.
        /// </summary>
        public event Action<DialogResult, bool> ButtonStateChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The test being bound.
        /// </summary>
        public TestBase Test { get; private set; }

        /// <summary>
        /// The binding being edited (a copy of the test's).
        /// </summary>
        public DataInfo DataInfo { get; private set; }

        public List<DataSourceItem> DataSources { get; private set; }

        /// <summary>
        /// The data source the test binds to (by its file name); Bind can be pressed once one is chosen.
        /// </summary>
        public DataSourceItem SelectedDataSource
        {
            get { return selectedDataSource; }
            set
            {
                selectedDataSource = value;
                if (value != null)
                {
                    DataInfo.DataProvider = value.FileName;
                }
                OnPropertyChanged("SelectedDataSource");
                OnButtonStateChanged(DialogResult.OK, value != null);
            }
        }

        /// <summary>
        /// Starts from the test's binding and the project's data sources; the source the test binds to already is chosen.
        /// </summary>
        public void Init(TestBase test, List<DataSourceItem> dataSources)
        {
            Test = test;
            DataInfo = test.DataInfo.Clone();
            DataSources = dataSources;
            OnPropertyChanged("DataSources");
            SelectedDataSource = dataSources.FirstOrDefault(d => string.Equals(d.FileName, DataInfo.DataProvider, StringComparison.OrdinalIgnoreCase));
        }

        private void OnButtonStateChanged(DialogResult button, bool enabled)
        {
            var handler = ButtonStateChanged;
            if (handler == null)
            {
                return;
            }
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                handler(button, enabled);
            }
            else
            {
                dispatcher.Invoke(handler, button, enabled);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
