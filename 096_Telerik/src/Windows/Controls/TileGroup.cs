using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// TileGroup class. 
    /// </summary>
    public class TileGroup : IComparable, INotifyPropertyChanged
    {
        #region Fields

        private object header;
        private ObservableCollection<Tile> items;
        /// <summary>
        /// TileGroup's child elements with order be applied.
        /// </summary>
        private IOrderedEnumerable<Tile> orderedChildElements;

        #endregion     

        /// <summary>
        /// Gets or sets the group's display index.
        /// </summary>
        public int? DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the tile group's header.
        /// </summary>
        public object Header
        {
            get
            {
                return this.header;
            }
            set
            {
                // Headers compare by reference because both sides are typed object, so two equal
                // strings built separately still count as a change.
                if (this.header != value)
                {
                    this.header = value;
                    this.OnPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Gets the tiles collection.
        /// </summary>
        public ObservableCollection<Tile> Items
        {
            get
            {
                // The collection is created on first access, so Items is never null.
                if (this.items == null)
                {
                    this.items = new ObservableCollection<Tile>();
                }

                return this.items;
            }
        }

        internal IOrderedEnumerable<Tile> OrderedChildElements
        {
            get
            {
                if (this.orderedChildElements == null)
                {
                    // This caches the query, not its result. OrderBy and OfType are deferred, so
                    // each enumeration re-sorts the current Items. Ties keep their collection
                    // order.
                    this.orderedChildElements = Enumerable.OrderBy(Enumerable.OfType<Tile>(this.Items), t => t.DisplayIndex);
                }

                return this.orderedChildElements;
            }
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            TileGroup item = obj as TileGroup;
            // A null or non-TileGroup argument makes this group compare as smaller. Lifted
            // comparisons with an unset index are false, so the HasValue checks decide those
            // cases.
            if (item == null || (this.DisplayIndex < item.DisplayIndex && this.DisplayIndex.HasValue && item.DisplayIndex.HasValue) || (!this.DisplayIndex.HasValue && item.DisplayIndex.HasValue))
            {
                return -1;
            }
            else if (this.DisplayIndex == item.DisplayIndex && this.DisplayIndex.HasValue == item.DisplayIndex.HasValue)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            TileGroup item = obj as TileGroup;
            if (item == null)
            {
                return false;
            }

            // Headers compare by reference, as in the == operator, so equal but distinct header
            // objects make groups unequal.
            if (item.Header == this.Header)
            {
                return item.DisplayIndex == this.DisplayIndex;
            }

            return false;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Equal groups share the same index and the same header reference, so they format
            // alike. For example, index 3 and header "A" give "3_A". An unset index formats as
            // empty.
            return string.Format("{0}_{1}", this.DisplayIndex, this.Header).GetHashCode();
        }

        /// <summary>
        /// Determines whether two <see cref="TileGroup"/> are not equal. 
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(TileGroup left, TileGroup right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Determines whether two <see cref="TileGroup"/> are equal. 
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(TileGroup left, TileGroup right)
        {
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            // The casts to object keep these null checks from recursing into this operator.
            if ((object)left == null || (object)right == null)
            {
                return false;
            }

            return left.DisplayIndex == right.DisplayIndex && left.Header == right.Header;
        }

        /// <summary>
        /// Implements the operator greater-than (&gt;). 
        /// </summary>
        /// <param name="left">The left operand of the comparison.</param>
        /// <param name="right">The right operand of the comparison.</param>
        /// <returns>true if <paramref name="left"/> is greater than <paramref name="right"/>.</returns>
        public static bool operator >(TileGroup left, TileGroup right)
        {
            // An unset DisplayIndex on either side always yields false.
            return (left.DisplayIndex > right.DisplayIndex) && left.DisplayIndex.HasValue && right.DisplayIndex.HasValue;
        }

        /// <summary>
        /// Implements the operator less-than (&lt;). 
        /// </summary>
        /// <param name="left">The left operand of the comparison.</param>
        /// <param name="right">The right operand of the comparison.</param>
        /// <returns>true if <paramref name="left"/> is less than <paramref name="right"/>.</returns>
        public static bool operator <(TileGroup left, TileGroup right)
        {
            return (left.DisplayIndex < right.DisplayIndex) && left.DisplayIndex.HasValue && right.DisplayIndex.HasValue;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            if (this.Header != null)
            {
                return this.Header.ToString();
            }

            return base.ToString();
        }

        /// <summary>
        /// Called when property is changed.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
