/*
 * Toggles the Enabled state of the selected translator groups when Space is pressed in the grid,
 * skipping rows whose parent is also selected.
 */
using System.Linq;
using System.Windows.Input;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
   
    public partial class TranslatorsView
    {        
        public TranslatorsView(TranslatorsViewModel dataContext)
        {
            StylesLoader.LoadStylesForNonStandalone(this, 
                StylesLoader.BrushesStyleUri, 
                StylesLoader.GridViewStyleUri, 
                StylesLoader.PropertyGridStylesUri);
            
            InitializeComponent();
            DataContext = dataContext;            
        }

        private void TranslatorsGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Marking the key handled keeps the grid from also acting on Space.
                e.Handled = true;

                var list = traslatorsGrid.SelectedItems.ToList();

                foreach (TranslatorGroupBaseViewModel item in traslatorsGrid.SelectedItems)
                {
                    // Items whose parent is in the selection are dropped; removing from the copy
                    // rather than SelectedItems keeps the loop's enumeration valid.
                    if (list.Contains(item.Parent))
                    {
                        list.Remove(item);
                    }
                }

                list.ForEach(x =>
                {
                    var translatorGroupViewModel = x as TranslatorGroupBaseViewModel;
                    // A null or true state becomes false and only false becomes true, so a null
                    // group goes to false on the first press.
                    if (translatorGroupViewModel.Enabled == null || translatorGroupViewModel.Enabled == true)
                    {
                        translatorGroupViewModel.Enabled = false;
                        return;
                    }
                    translatorGroupViewModel.Enabled = true;
                });
            }
        }
    }
}
