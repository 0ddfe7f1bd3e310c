/*
 * Builds the output panel's category list when the view model is created. It adds one
 * CategoryModel for each OutputCategory value that has a display name in the switch, in the order
 * Enum.GetValues returns (by underlying value). Any other enum values are skipped. Afterwards it
 * selects the SyntaxErrors category; that category is always added by the switch, so the selection
 * is never null.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.ServiceModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.OutputPanel.ViewModels
{
    public class OutputPanelViewModel : ViewModelBase
    {
        private readonly Telerik.Windows.Data.RadObservableCollection<CategoryModel> _categories;
        private CategoryModel _selectedCategory;

        public Telerik.Windows.Data.RadObservableCollection<CategoryModel> Categories
        {
            get { return _categories; }
        }

        public CategoryModel SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                _selectedCategory = value;
                // The lambda form names the property from the expression, so renaming
                // SelectedCategory keeps the notification in step.
                this.OnPropertyChanged(() => SelectedCategory);
            }
        }

        public OutputPanelViewModel()
        {
            _categories = new Telerik.Windows.Data.RadObservableCollection<CategoryModel>();
            PopulateCategoryItems();
        }

        private void PopulateCategoryItems()
        {
            foreach (OutputCategory category in System.Enum.GetValues(typeof(OutputCategory)))
            {
                switch (category)
                {
                    case OutputCategory.SyntaxErrors:
                        Categories.Add(new CategoryModel(category, "Syntax Errors"));
                        break;
                    case OutputCategory.Compiler:
                        Categories.Add(new CategoryModel(category, "Compiler"));
                        break;
                    case OutputCategory.SourceControl:
                        Categories.Add(new CategoryModel(category, "Source Control"));
                        break;
                }
            }
            // Runs inside the constructor, so the first change notification fires before any view
            // can have subscribed.
            SelectedCategory = Categories.FirstOrDefault(c => c.Category == OutputCategory.SyntaxErrors);
        }
    }
}
