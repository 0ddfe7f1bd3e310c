using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Documents.UI.TextBlocks.Direct2D
{
    /// <summary>
    /// Represents a collection of RadRun objects.
    /// </summary>
    class RadRunCollection : ObservableCollection<RadRun>
    {
        /// <summary>
        /// Adds the specified runs to the collection.
        /// </summary>
        public void AddRange(IEnumerable<RadRun> inlines)
        {
            int startIndex = this.Items.Count;
            foreach (RadRun item in inlines)
            {
                // Items are added through the inner list so that a single Add notification is
                // raised for the whole batch instead of one per item.
                this.Items.Add(item);
            }

            // The sequence is enumerated a second time here, so it must give the same items on
            // each pass. The index reported is where the first appended item was placed.
            this.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
                System.Collections.Specialized.NotifyCollectionChangedAction.Add,
                inlines.ToList(),
                startIndex));
        }
    }
}
