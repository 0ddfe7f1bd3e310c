/*
 * An observable list of palette entries tagged with a series family. Any change to the items or to
 * SeriesFamily calls OnEntryCollectionChanged on the owning ChartPalette, if an owner is set.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Telerik.Windows.Controls.ChartView {
    public class PaletteEntryCollection : ObservableCollection<PaletteEntry> {
        /// <summary>
        /// Set from inside the assembly. While it is null, changes notify no owner.
        /// </summary>
        internal ChartPalette owner;
        private string seriesFamily;

        public string SeriesFamily {
            get {
                return this.seriesFamily;
            }
            set {
                // Assigning the same string again returns early, so the owner is not notified.
                if (this.seriesFamily == value) {
                    return;
                }
                this.seriesFamily = value;
                this.NotifyOwner();
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // The base call runs first, so collection subscribers see the change before the owner
            // is told.
            base.OnCollectionChanged(e);
            this.NotifyOwner();
        }

        private void NotifyOwner() {
            if (owner != null) {
                owner.OnEntryCollectionChanged();
            }
        }
    }

}
