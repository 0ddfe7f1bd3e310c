/*
 * Builds the data-binding choices for a find expression: one entry for each distinct data-driven
 * test that owns any of the given element descriptors, each entry listing that test's data columns
 * plus an advanced-expression option. LoadDescriptors creates the entries and wires each entry's
 * OptionsSelected event to clear the selection on every other entry, so at most one option is
 * selected across the panel. SelectedValue reads that single selection back and, as a side effect,
 * records which data provider it came from.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Data;

namespace ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels
{
    /// <summary>
    /// Represents the View Model part of DataBindingHierarchicalPanel.
    /// This class holds one item for each data driven test.
    /// </summary>
    public class DataBindingHierarchicalPanelModel : PropertyChangeNotification
    {
        private readonly ObservableCollection<DataBindingHierarchicalPanelPropertyModel> _dataItems;

        public DataBindingHierarchicalPanelModel()
        {
            this._dataItems = new ObservableCollection<DataBindingHierarchicalPanelPropertyModel>();
        }

        public string SelectedValue
        {
            get
            {
                // The first entry with a selection wins; selecting an option clears the others, so
                // normally there is only one. With no selection, both SelectedValue and
                // SelectedDataProviderName become empty strings.
                var selectedItem = this.DataItems.FirstOrDefault(item => item.SelectedOption != null);
                if (selectedItem != null)
                {
                    // SelectedDataProviderName is refreshed only when this getter runs, so read
                    // SelectedValue first to get a current provider name.
                    this.SelectedDataProviderName = selectedItem.DataProviderName;
                    return selectedItem.SelectedOption.Description;
                }
                this.SelectedDataProviderName = String.Empty;
                return String.Empty;
            }
        }

        public string SelectedDataProviderName { get; set; }

        public ObservableCollection<DataBindingHierarchicalPanelPropertyModel> DataItems
        {
            get { return this._dataItems; }
        }

        public void LoadDescriptors(List<ElementDescriptor> descriptors)
        {
            // Distinct collapses descriptors that share an owner test, so three descriptors from
            // one test yield a single entry. Null owners and tests that are not data-driven get no
            // entry.
            descriptors.Select(d => d.OwnerTest).Distinct().ToList().ForEach(delegate(Test test)
            {
                if (test != null && test.IsDataDriven)
                {
                    var item = new DataBindingHierarchicalPanelPropertyModel(this);
                    item.DataObject = test;
                    item.Name = test.Name;
                    item.LoadDataSourceColumns(test.DataInfo);
                    // Setting the other entries to null raises their PropertyChanged but not
                    // OptionsSelected, because the setter fires that event only for a non-null
                    // value, so this handler does not recurse.
                    item.OptionsSelected += delegate(DataBindingHierarchicalPanelPropertyModel m)
                        {
                            foreach (DataBindingHierarchicalPanelPropertyModel dataItem in this.DataItems)
                            {
                                if (dataItem != m)
                                    dataItem.SelectedOption = null;
                            }
                        };
                        this.DataItems.Add(item);
                }
            });
        }
    }

    /// <summary>
    /// Represents one test and its binding options in DataBindingHierarchicalPanel.
    /// </summary>
    public class DataBindingHierarchicalPanelPropertyModel : PropertyChangeNotification
    {
        private readonly ObservableCollection<BindingOption> _bindingOptions;
        private string _name;
        private BindingOption _selectedOption;
        private BindingOption _advancedOption;

        public object DataObject { get; set; }

        public DataBindingHierarchicalPanelModel Parent { get; private set; }

        public BindingOption SelectedOption
        {
            get { return this._selectedOption; }
            set
            {
                // The reference check stops redundant notifications: assigning the same option
                // again neither raises PropertyChanged nor tells the parent to clear the other
                // entries.
                if (this._selectedOption != value)
                {
                    this._selectedOption = value;
                    OnPropertyChanged("SelectedOption");
                    if (value != null)
                        OnOptionSelected();
                }
            }
        }

        public string DataProviderName { get; private set; }

        public ObservableCollection<BindingOption> BindingOptions
        {
            get { return this._bindingOptions; }
        }

        public string Name
        {
            get { return this._name; }
            set
            {
                // Unlike SelectedOption, this setter raises PropertyChanged even when the name is
                // unchanged.
                this._name = value;
                OnPropertyChanged("Name");
            }
        }

        public event Action<DataBindingHierarchicalPanelPropertyModel> OptionsSelected;

        public DataBindingHierarchicalPanelPropertyModel( DataBindingHierarchicalPanelModel parent)
        {
            this._bindingOptions = new ObservableCollection<BindingOption>();
            this.Parent = parent;
        }

        public void LoadDataSourceColumns(DataInfo dataInfo)
        {
            // The data source is looked up before the type is checked, so the project data folder
            // is queried even for the built-in grid, whose columns come from BuiltInDocument
            // instead.
            DataSourceItem currentDataSource = this.FindDataSource(dataInfo.DataProvider);
            if (dataInfo.DataType == TestDataType.BuiltInGrid)
            {
                this.DataProviderName = TestDataType.BuiltInGrid.ToString();
                foreach (DataColumn dc in dataInfo.BuiltInDocument.Columns)
                {
                    // DataColumnIndex is one-based: for columns User and Password the options get
                    // indices 1 and 2.
                    this._bindingOptions.Add(new BindingOption
                    {
                        OptionType = BindingOptionType.SimpleDataBinding, 
                        Description = dc.ColumnName,
                        DataColumnIndex = dataInfo.BuiltInDocument.Columns.IndexOf(dc) + 1,
                        Parent = this
                    });
                }
            }
            else if (currentDataSource != null)
            {
                this.DataProviderName = dataInfo.DataProvider;
                DataTable dataTable = currentDataSource.GetData(dataInfo, true);
                // When GetData yields null, the entry keeps the provider name but gets no column
                // options.
                if (dataTable != null)
                {
                    foreach (DataColumn dc in dataTable.Columns)
                    {
                        this._bindingOptions.Add(new BindingOption
                        {
                            OptionType = BindingOptionType.SimpleDataBinding, 
                            Description = dc.ColumnName,
                            DataColumnIndex = dataTable.Columns.IndexOf(dc) + 1,
                            Parent = this
                        });
                    }
                }
            }
            // The advanced-expression option is appended last in every case, so an entry whose
            // data source is not found still offers this one option.
            this._advancedOption = new BindingOption {OptionType = BindingOptionType.AdvancedDataBindingExpression, Parent =this};
            this._bindingOptions.Add(this._advancedOption);

        }

        protected void OnOptionSelected()
        {
            if (OptionsSelected != null)
            {
                OptionsSelected(this);
            }
        }

        /// <summary>
        /// Resolves the test's data file name against the data folder of the project currently
        /// selected in the Orchestrator; LoadDataSourceColumns treats a null result as having no
        /// source.
        /// </summary>
        private DataSourceItem FindDataSource(string fileName)
        {
            // get the data folder of the selected project
            string dataFolderPath = Orchestrator.Current.UIProject.GetSpecialFolder(Orchestrator.Current.UIProject.SelectedProject, SpecialFolders.Data);

            return DataHelper.GetDataSourceItem(fileName, dataFolderPath);

        }
    }
}
