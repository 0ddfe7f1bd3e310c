/*
 * Exposes a typed ElementCollection<T> of data points through the non-generic IDataPointCollection
 * and IList<DataPoint> interfaces. Each explicit member forwards to the matching typed member of
 * the collection after converting the argument to T. The IDataPointCollection members convert with
 * a direct cast. The IList<DataPoint> members convert with `as`, so an item of the wrong type
 * reaches the typed member as null. The enumerators walk the same items in collection order, so
 * every view sees one shared list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.Charting
{
    /// <summary>
    /// Provides typed access to the data point records.
    /// </summary>
    /// <typeparam name="T">Any <see cref="T:DataPoint"/> derived class.</typeparam>
    public class DataPointCollection<T> : ElementCollection<T>, IList<DataPoint>, IDataPointCollection where T : DataPoint
    {
        #region IDataPointCollection implementation

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> IDataPointCollection.DataPointPropertyChanged
        {
            add
            {
                throw new NotImplementedException();
            }
            remove
            {
                throw new NotImplementedException();
            }
        }

        int IDataPointCollection.Count
        {
            get 
            {
                return this.Count;
            }
        }

        /// <summary>
        /// The setter uses a direct cast, so assigning a point that is not a T throws
        /// InvalidCastException before the collection changes.
        /// </summary>
        IDataPoint IDataPointCollection.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (T)value;
            }
        }

        /// <summary>
        /// Same direct cast as the indexer; a non-T point throws instead of being added.
        /// </summary>
        void IDataPointCollection.Add(IDataPoint dataPoint)
        {
            this.Add((T)dataPoint);
        }

        void IDataPointCollection.Clear()
        {
            this.Clear();
        }

        void IDataPointCollection.Insert(int index, IDataPoint dataPoint)
        {
            this.Insert(index, (T)dataPoint);
        }

        void IDataPointCollection.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        /// <summary>
        /// Yields the stored items in order, each typed as IDataPoint; nothing is copied.
        /// </summary>
        IEnumerator<IDataPoint> IEnumerable<IDataPoint>.GetEnumerator()
        {
            foreach (T item in this)
            {
                yield return (IDataPoint)item;
            }
        }

        #endregion

        /// <summary>
        /// Internal, so only code in this assembly creates the collection; the owning series model
        /// is passed to the base collection.
        /// </summary>
        internal DataPointCollection(ChartSeriesModel owner) : base(owner)
        {
        }

        #region IList<DataPoint> implementation

        int ICollection<DataPoint>.Count
        {
            get
            {
                return this.Count;
            }
        }

        /// <summary>
        /// Always reports writable, matching the mutating members below that forward to the
        /// collection.
        /// </summary>
        bool ICollection<DataPoint>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        DataPoint IList<DataPoint>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // `as T` turns a DataPoint of another type into null, and that null is what the
                // typed indexer receives.
                this[index] = value as T;
            }
        }

        int IList<DataPoint>.IndexOf(DataPoint item)
        {
            // A point of another type becomes null before the lookup.
            return this.IndexOf(item as T);
        }

        void IList<DataPoint>.Insert(int index, DataPoint item)
        {
            this.Insert(index, item as T);
        }

        void IList<DataPoint>.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        void ICollection<DataPoint>.Add(DataPoint item)
        {
            this.Add(item as T);
        }

        void ICollection<DataPoint>.Clear()
        {
            this.Clear();
        }

        bool ICollection<DataPoint>.Contains(DataPoint item)
        {
            // As with IndexOf, a point of another type is tested as null.
            return this.Contains(item as T);
        }

        void ICollection<DataPoint>.CopyTo(DataPoint[] array, int arrayIndex)
        {
            throw new NotImplementedException();
        }

        bool ICollection<DataPoint>.Remove(DataPoint item)
        {
            return this.Remove(item as T);
        }

        IEnumerator<DataPoint> IEnumerable<DataPoint>.GetEnumerator()
        {
            // Yields the same items in the same order as the typed enumeration.
            foreach (DataPoint item in this)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Non-generic enumeration over the same items, for callers that see the collection only as
        /// IEnumerable.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (DataPoint item in this)
            {
                yield return item;
            }
        }

        #endregion
    }
}
