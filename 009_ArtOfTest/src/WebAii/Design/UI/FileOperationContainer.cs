using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.SourceControl;
using Telerik.Windows.Controls;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Holds the project items picked for one pending file operation; only one operation's items
    /// are held at a time.
    /// </summary>
    public class FileOperationContainer
    {
        FileOperations _currentOperation;

        public FileOperations CurrentOperation
        {
            get { return _currentOperation; }
            private set
            {
                _currentOperation = value;
            }
        }

        public ReadOnlyCollection<ProjectViewItemModelBase> AffectedItems { get { return _affectedItems.AsReadOnly(); } }

        readonly List<ProjectViewItemModelBase> _affectedItems =  new List<ProjectViewItemModelBase>();

        /// <summary>
        /// Replaces any earlier selection: previous items are re-enabled and dropped before the new
        /// ones are added.
        /// </summary>
        public void AddItems(FileOperations operation, params ProjectViewItemModelBase[] items)
        {
            ClearContainer();

            this.CurrentOperation = operation;

            foreach (var item in items)
            {

                // Solution folders are never recorded, so they are neither affected by the
                // operation nor disabled for a cut.
                if (item.ItemKind == ProjectViewItemKind.SolutionFolder)
                    continue;

                _affectedItems.Add(item);
                if (operation == FileOperations.Cut)
                {
                    // Items are disabled only for a cut; ClearContainer re-enables every held
                    // item whatever the operation was.
                    item.IsEnabled = false;
                }
            }
        }

        public void ClearContainer()
        {
            foreach (ProjectViewItemModelBase t in _affectedItems)
            {
                t.IsEnabled = true;
            }
            _affectedItems.Clear();
        }
    }
}
