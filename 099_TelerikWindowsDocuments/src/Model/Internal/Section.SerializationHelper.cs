using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model.Internal
{
    /// <summary>
    /// Used for XAML serialization.
    /// </summary>
    [ContentProperty("Columns")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SectionColumnCollectionSerializationData : IEnumerable<SectionColumnSerializationData>, System.Collections.ICollection, ISupportShouldSerialize
    {
        private readonly List<SectionColumnSerializationData> columns;

        /// <summary>
        /// Stores the information about the number of columns with equal widths.
        /// </summary>
        [XamlSerializable(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int? CountOfEqualWidthColumns { get; set; }

        /// <summary>
        /// Stores the information whether all columns have equal width.
        /// </summary>
        [XamlSerializable(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool? AreColumnsWithEqualWidth { get; set; }

        /// <summary>
        /// Gets or sets the spacing between columns with equal widths.
        /// </summary>
        /// <value>The spacing between columns with equal widths.</value>
        [XamlSerializable(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double? SpacingBetweenEqualColumns { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there is a separator (vertical line) between the columns.
        /// </summary>
        /// <value>True if the section columns have a separator; otherwise, false.</value>
        [XamlSerializable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HasColumnsSeparator { get; set; }

        internal int ActualCount
        {
            get
            {
                // When an equal-width column count is set, it wins over the explicit column list,
                // so a count of 3 with an empty list still reports 3.
                return this.CountOfEqualWidthColumns ?? this.Columns.Count;
            }
        }

        /// <summary>
        /// Gets the columns. Available only when each column has different width.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<SectionColumnSerializationData> Columns
        {
            get
            {
                return this.columns;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnCollectionSerializationData"/> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SectionColumnCollectionSerializationData()
        {
            this.columns = new List<SectionColumnSerializationData>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnCollectionSerializationData"/> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SectionColumnCollectionSerializationData(SectionColumnCollection sectionColumnCollection)
            : this()
        {
            // Only the settings are copied here; the columns themselves are copied one by one
            // below, so this object keeps its own list.
            this.CountOfEqualWidthColumns = sectionColumnCollection.CountOfEqualWidthColumns;
            this.AreColumnsWithEqualWidth = sectionColumnCollection.AreColumnsWithEqualWidth;
            this.SpacingBetweenEqualColumns = sectionColumnCollection.SpacingBetweenEqualColumns;
            this.HasColumnsSeparator = sectionColumnCollection.HasColumnsSeparator;

            foreach (SectionColumn sectionColumn in sectionColumnCollection)
            {
                this.Columns.Add(new SectionColumnSerializationData(sectionColumn));
            }
        }

        /// <summary>
        /// This rebuilds a live collection from serialized data. The explicit columns go to the
        /// constructor first, and the equal-width settings are applied afterwards.
        /// </summary>
        internal static SectionColumnCollection CreateCollectionFromData(SectionColumnCollectionSerializationData serializationData)
        {
            Guard.ThrowExceptionIfNull(serializationData, "serializationData");

            // The private field is read directly because it is the same list that Columns returns.
            SectionColumnCollection collection = new SectionColumnCollection(SectionColumnSerializationData.CreateCollectionFromDataCollection(serializationData.columns), false);
            collection.AreColumnsWithEqualWidth = serializationData.AreColumnsWithEqualWidth;
            collection.CountOfEqualWidthColumns = serializationData.CountOfEqualWidthColumns;
            collection.SpacingBetweenEqualColumns = serializationData.SpacingBetweenEqualColumns;
            collection.HasColumnsSeparator = serializationData.HasColumnsSeparator;

            return collection;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<SectionColumnSerializationData> GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        bool ISupportShouldSerialize.ShouldSerialize()
        {
            return this.ShouldExport();
        }

        internal bool ShouldExport()
        {
            // The data is written out only if something differs from the defaults: any explicit
            // column, any equal-width value that is set, or a separator. An untouched instance is
            // omitted from the XAML.
            bool result = this.Columns.Count > 0
                          || this.AreColumnsWithEqualWidth != null
                          || this.CountOfEqualWidthColumns != null
                          || this.SpacingBetweenEqualColumns != null
                          || this.HasColumnsSeparator;
            return result;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        object System.Collections.ICollection.SyncRoot
        {
            get
            {
                // The ICollection members all delegate to the inner list, so Count and CopyTo see
                // only the explicit columns and ignore CountOfEqualWidthColumns.
                return ((System.Collections.ICollection)this.Columns).SyncRoot;
            }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get
            {
                return ((System.Collections.ICollection)this.Columns).IsSynchronized;
            }
        }

        int System.Collections.ICollection.Count
        {
            get
            {
                return this.Columns.Count;
            }
        }

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)this.Columns).CopyTo(array, index);
        }
    }

    /// <summary>
    /// Used for XAML serialization.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SectionColumnSerializationData
    {
        /// <summary>
        /// Gets or sets the width of the column.
        /// </summary>
        [XamlSerializable(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets the spacing after the column.
        /// </summary>
        [XamlSerializable(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double SpacingAfter { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnSerializationData"/> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SectionColumnSerializationData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnSerializationData"/> class.
        /// </summary>
        /// <param name="sectionColumn">Section column to copy data from.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SectionColumnSerializationData(SectionColumn sectionColumn)
            : this(sectionColumn.Width, sectionColumn.SpacingAfter)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnSerializationData"/> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SectionColumnSerializationData(double width)
            : this(width, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnSerializationData"/> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SectionColumnSerializationData(double width, double spacingAfter)
        {
            this.Width = width;
            this.SpacingAfter = spacingAfter;
        }

        /// <summary>
        /// Converts an enumeration containing <see cref="SectionColumnSerializationData"/> to an enumeration containing <see cref="SectionColumn"/>.
        /// </summary>
        /// <param name="columnSerializationDataCollection">The collection to convert.</param>
        /// <returns>The converted collection.</returns>
        internal static IEnumerable<SectionColumn> CreateCollectionFromDataCollection(IEnumerable<SectionColumnSerializationData> columnSerializationDataCollection)
        {
            // Evaluation is deferred, so the source is enumerated only when the result is
            // consumed.
            foreach (SectionColumnSerializationData sectionColumnSerializationData in columnSerializationDataCollection)
            {
                yield return new SectionColumn(sectionColumnSerializationData.Width, sectionColumnSerializationData.SpacingAfter);
            }

            yield break;
        }
    }
}
