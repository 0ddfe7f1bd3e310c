/*
 * Groups output entries under one OutputCategory for the output panel, exposing an observable
 * entry list and the selected entry for binding. DisplayName returns the given name, or the
 * category's enum name when that name is null or empty; the one-argument constructor passes "" and
 * so always gets the enum name.
 */
using System.ServiceModel;

using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.OutputPanel.ViewModels
{
    public class CategoryModel : ViewModelBase
    {
        private readonly OutputCategory _category;
        private readonly Telerik.Windows.Data.RadObservableCollection<EntryModel> _entries;

        private readonly string _displayName;

        private EntryModel _selectedEntry;

        public EntryModel SelectedEntry
        {
            get { return _selectedEntry; }
            // The change notification is raised on every set, even when the same entry is assigned
            // again.
            set { _selectedEntry = value; OnPropertyChanged("SelectedEntry"); }
        }

        public Telerik.Windows.Data.RadObservableCollection<EntryModel> Entries
        {
            get { return _entries; }
        }

        public OutputCategory Category
        {
            get { return _category; }
        }

        public string DisplayName
        {
            get
            {
                // ToString returns the category's enum name, so e.g. new
                // CategoryModel(OutputCategory.Compiler) shows "Compiler".
                if (string.IsNullOrEmpty(_displayName))
                    return ToString();
                return _displayName;
            }
        }

        public CategoryModel(OutputCategory category)
            : this(category, "")
        {
        }

        public CategoryModel(OutputCategory category, string displayName)
        {
            _displayName=displayName;
            _category = category;
            _entries = new Telerik.Windows.Data.RadObservableCollection<EntryModel>();
        }

        public override string ToString()
        {
            return _category.ToString();
        }
    }
}
