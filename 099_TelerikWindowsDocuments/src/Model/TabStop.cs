using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A tab stop of a paragraph: where it stands (in DIPs from the paragraph's left indent), how
    /// text aligns on it, and what fills the space before it. Tab stops are immutable and equal
    /// when all three values are.
    /// </summary>
    public class TabStop
    {
        public TabStop(TabStopType type, double position)
            : this(type, position, TabStopLeader.None)
        {
        }

        public TabStop(TabStopType type, double position, TabStopLeader leader)
        {
            this.TabStopType = type;
            this.Position = position;
            this.TabStopLeader = leader;
        }

        public TabStopType TabStopType { get; private set; }

        public double Position { get; private set; }

        public TabStopLeader TabStopLeader { get; private set; }

        /// <summary>
        /// Whether the two stops stand at nearly the same position (they overlap), whatever their type.
        /// </summary>
        public static bool AreClose(TabStop first, TabStop second)
        {
            return new TabStopOverlappingComparer().Equals(first, second);
        }

        public override bool Equals(object obj)
        {
            TabStop other = obj as TabStop;
            return other != null && this.TabStopType == other.TabStopType && this.Position == other.Position && this.TabStopLeader == other.TabStopLeader;
        }

        public override int GetHashCode()
        {
            return TelerikHelper.GetCombinedHashCode(this.TabStopType, this.Position, this.TabStopLeader);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", this.TabStopType, this.Position, this.TabStopLeader);
        }
    }

    /// <summary>
    /// Two tab stops overlap when they stand at nearly the same position, whatever their type;
    /// a local stop hides an overlapping style stop this way.
    /// </summary>
    internal class TabStopOverlappingComparer : IEqualityComparer<TabStop>
    {
        /// <summary>
        /// Stops closer than this, in DIPs, overlap.
        /// </summary>
        private const double Tolerance = 1;

        public bool Equals(TabStop x, TabStop y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return Math.Abs(x.Position - y.Position) < Tolerance;
        }

        public int GetHashCode(TabStop obj)
        {
            // Overlap is not transitive in position, so every stop hashes alike and Equals decides.
            return 0;
        }
    }

    /// <summary>
    /// The tab stops of a paragraph or a paragraph style, ordered by position. Raises
    /// <see cref="Changed"/> after every change.
    /// </summary>
    public class TabStopCollection : ICollection<TabStop>
    {
        private readonly List<TabStop> tabStops = new List<TabStop>();
        private ParagraphProperties owner;

        public TabStopCollection()
        {
        }

        public TabStopCollection(IEnumerable<TabStop> tabStops)
        {
            this.AddRangeCopy(tabStops);
        }

        public event EventHandler Changed;

        public TabStop this[int index]
        {
            get
            {
                return this.tabStops[index];
            }
        }

        public int Count
        {
            get
            {
                return this.tabStops.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        internal void SetOwner(ParagraphProperties owner)
        {
            this.owner = owner;
        }

        public void Add(TabStop item)
        {
            this.Insert(item);
            this.OnChanged();
        }

        /// <summary>
        /// Adds copies of the given stops, raising <see cref="Changed"/> once.
        /// </summary>
        public void AddRangeCopy(IEnumerable<TabStop> items)
        {
            foreach (TabStop item in items.ToList())
            {
                this.Insert(new TabStop(item.TabStopType, item.Position, item.TabStopLeader));
            }

            this.OnChanged();
        }

        public bool Remove(TabStop item)
        {
            bool removed = this.tabStops.Remove(item);
            if (removed)
            {
                this.OnChanged();
            }

            return removed;
        }

        public void Clear()
        {
            this.tabStops.Clear();
            this.OnChanged();
        }

        public bool Contains(TabStop item)
        {
            return this.tabStops.Contains(item);
        }

        public void CopyTo(TabStop[] array, int arrayIndex)
        {
            this.tabStops.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The stops that stand within <paramref name="width"/>.
        /// </summary>
        public IEnumerable<TabStop> GetTabStopsByWidth(double width)
        {
            return this.tabStops.Where(ts => ts.TabStopType != TabStopType.Clear && ts.Position <= width).ToList();
        }

        /// <summary>
        /// The default stops, one every default tab width of the document, that follow the last
        /// stop of the collection and stand within <paramref name="width"/>.
        /// </summary>
        public IEnumerable<TabStop> GetTrailingDefaultTabStopsByWidth(double width)
        {
            List<TabStop> result = new List<TabStop>();
            double defaultTabWidth = this.GetDefaultTabWidth();
            if (defaultTabWidth <= 0)
            {
                return result;
            }

            double last = this.tabStops.Where(ts => ts.TabStopType != TabStopType.Clear).Select(ts => ts.Position).DefaultIfEmpty(0).Max();
            double position = (Math.Floor(last / defaultTabWidth) + 1) * defaultTabWidth;
            for (; position <= width; position += defaultTabWidth)
            {
                result.Add(new TabStop(TabStopType.Left, position));
            }

            return result;
        }

        /// <summary>
        /// The stop a tab at <paramref name="position"/> goes to: the first stop after it, else the next default stop
        /// (one every default tab width of the document, after the last stop).
        /// </summary>
        public TabStopLayoutInfo GetTabStopLayoutInfoByTabPosition(double position)
        {
            TabStop next = this.tabStops.FirstOrDefault(ts => ts.TabStopType != TabStopType.Clear && ts.Position > position);
            if (next == null)
            {
                double defaultTabWidth = this.GetDefaultTabWidth();
                double last = this.tabStops.Where(ts => ts.TabStopType != TabStopType.Clear).Select(ts => ts.Position).DefaultIfEmpty(0).Max();
                double from = Math.Max(position, last);
                double nextPosition = defaultTabWidth > 0 ? (Math.Floor(from / defaultTabWidth) + 1) * defaultTabWidth : from;
                next = new TabStop(TabStopType.Left, nextPosition);
            }

            return new TabStopLayoutInfo(next);
        }

        public IEnumerator<TabStop> GetEnumerator()
        {
            return this.tabStops.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private double GetDefaultTabWidth()
        {
            RadDocument document = null;
            if (this.owner != null)
            {
                if (this.owner.OwnerDocumentElement != null)
                {
                    document = this.owner.OwnerDocumentElement.GetRootDocument();
                }
                else if (this.owner.OwnerStyle != null)
                {
                    document = this.owner.OwnerStyle.Document;
                }
            }

            return document != null ? document.DefaultTabWidth : RadDocument.DefaultTabWidthProperty.DefaultValue.GetValueOrDefault();
        }

        private void Insert(TabStop item)
        {
            int index = 0;
            while (index < this.tabStops.Count && this.tabStops[index].Position <= item.Position)
            {
                index++;
            }

            this.tabStops.Insert(index, item);
        }

        private void OnChanged()
        {
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }
    }
}
