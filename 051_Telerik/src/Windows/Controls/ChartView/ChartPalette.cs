using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a collection of palette entries that could be provided to a RadChartBase element.
    /// Each entry contains colors that will be applied to a series if a compatible series family is provided for the given index.
    /// </summary>
    [TypeConverter(typeof(ChartPaletteConverter))]
    public class ChartPalette
    {
        /// <summary>
        /// Families are matched against PaletteEntryCollection.SeriesFamily by exact,
        /// case-sensitive string equality.
        /// </summary>
        internal const string PieFamily = "Pie";
        internal const string AreaFamily = "Area";
        internal const string PolarAreaFamily = "PolarArea";
        internal const string BarFamily = "Bar";
        internal const string LineFamily = "Line";
        internal const string PointFamily = "Point";
        internal const string BubbleFamily = "Bubble";
        internal const string OhlcFamily = "Ohlc";
        internal const string FunnelFamily = "Funnel";

        ObservableCollection<PaletteEntryCollection> seriesEntries;
        ObservableCollection<PaletteEntry> globalEntries;
        bool isPredefined;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartPalette"/> class.
        /// </summary>
        public ChartPalette()
            : base()
        {
            // Handlers are attached here so every later change to either collection raises
            // Changed.
            this.globalEntries = new ObservableCollection<PaletteEntry>();
            this.globalEntries.CollectionChanged += this.OnGlobalEntriesCollectionChanged;

            this.seriesEntries = new ObservableCollection<PaletteEntryCollection>();
            this.seriesEntries.CollectionChanged += this.OnEntriesCollectionChanged;
        }

        /// <summary>
        /// An event raised when the contents of the palette change.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Gets a value that represents whether this ChartPalette object is one of the predefined set.
        /// Predefined palettes cannot be modified or assigned to different instances.
        /// </summary>
        public bool IsPredefined
        {
            get
            {
                return this.isPredefined;
            }
            internal set
            {
                this.isPredefined = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the chart palette.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the global entries of the palette. They are applied for any family if the corresponding series entries are missing.
        /// </summary>
        public ObservableCollection<PaletteEntry> GlobalEntries
        {
            get
            {
                return this.globalEntries;
            }
        }

        /// <summary>
        /// Gets the entries of the palette grouped in series.
        /// When multiple series are combined in a multi-series layout, the palette
        /// is populated with a single entry from each series (from first to last) after which it starts from the beginning.
        /// </summary>
        public ObservableCollection<PaletteEntryCollection> SeriesEntries
        {
            get
            {
                return this.seriesEntries;
            }
        }

        /// <summary>
        /// Gets the <see cref="PaletteEntry"/> which applies to the series at the given index.
        /// Returns null if there is no matching entry.
        /// </summary>
        /// <param name="series">The chart series whose family is used to feed the palette.</param>
        /// <param name="index">The entry index. If the index if higher than the entries count, looping will be performed.</param>
        public PaletteEntry? GetEntry(ChartSeries series, int index)
        {
            if (series == null)
            {
                throw new ArgumentNullException("series");
            }

            return this.GetEntry(series.Family, index);
        }

        /// <summary>
        /// Returns the palette name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        internal void OnEntryCollectionChanged()
        {
            this.NotifyChanged();
        }

        /// <summary>
        /// The first series collection whose family matches wins. If that collection is empty the
        /// search stops and falls back to the global entries rather than trying later collections.
        /// The index must not be negative; it wraps by modulo, so index 5 over 3 entries picks
        /// entries[2]. Returns null when neither source has entries.
        /// </summary>
        internal PaletteEntry? GetEntry(string family, int index)
        {
            // First look for an entry collection matching the provided series family
            foreach (PaletteEntryCollection entries in this.seriesEntries)
            {
                if (entries.SeriesFamily == family)
                {
                    if (entries.Count > 0)
                    {
                        return entries[index % entries.Count];
                    }

                    break;
                }
            }

            // If no entry has been found yet go through the global palette entries
            if (this.globalEntries.Count > 0)
            {
                return this.globalEntries[index % this.globalEntries.Count];
            }

            return null;
        }

        /// <summary>
        /// Keeps each collection's owner in step with membership: set on add, cleared on remove,
        /// both on replace. Only the first item is handled, since ObservableCollection raises
        /// single-item events for these actions.
        /// </summary>
        void OnEntriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PaletteEntryCollection entryCollection;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    entryCollection = e.NewItems[0] as PaletteEntryCollection;
                    entryCollection.owner = this;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    entryCollection = e.OldItems[0] as PaletteEntryCollection;
                    entryCollection.owner = null;
                    break;
                case NotifyCollectionChangedAction.Replace:
                    entryCollection = e.OldItems[0] as PaletteEntryCollection;
                    entryCollection.owner = null;
                    entryCollection = e.NewItems[0] as PaletteEntryCollection;
                    entryCollection.owner = this;
                    break;
            }

            this.NotifyChanged();
        }

        void OnGlobalEntriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.NotifyChanged();
        }

        /// <summary>
        /// Collection events fire after the change, so on a predefined palette this throws with the
        /// change already applied.
        /// </summary>
        void NotifyChanged()
        {
            if (this.isPredefined)
            {
                throw new InvalidOperationException("Cannot modify predefined ChartPalette.");
            }

            EventHandler handler = this.Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
