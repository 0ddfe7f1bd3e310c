using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a collection of <see cref="SectionColumn"/>.
    /// </summary>
    public class SectionColumnCollection : IEnumerable<SectionColumn>
    {
        /// <summary>
        /// The default column spacing is 48pt.
        /// </summary>
        private const double DefaultColumnSpacing = 48;
        /// <summary>
        /// Holds cloned columns when built from a sequence. The Add method stores the given
        /// instance as is.
        /// </summary>
        private readonly List<SectionColumn> columns;

        /// <summary>
        /// Initializes an empty instance of the <see cref="SectionColumnCollection"/> class.
        /// </summary>
        public SectionColumnCollection()
        {
            this.columns = new List<SectionColumn>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnCollection"/> class and adds <paramref name="sectionColumns" /> as initial list of columns.
        /// </summary>
        /// <param name="sectionColumns">The columns, which should be added to the new collection.</param>
        /// <param name="hasSeparator">Specifies if the collection should have <see cref="HasColumnsSeparator">separator</see>.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="sectionColumns" /> is null.</exception>
        public SectionColumnCollection(IEnumerable<SectionColumn> sectionColumns, bool hasSeparator = false)
            : this()
        {
            Guard.ThrowExceptionIfNull(sectionColumns, "sectionColumns");
            this.AddColumns(sectionColumns);
            this.HasColumnsSeparator = hasSeparator;
            // Columns of explicit widths mean equal-width layout is off; it is false here, not
            // null.
            this.AreColumnsWithEqualWidth = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnCollection"/> with a specified number of <paramref name="equalColumnsCount">equal width columns</paramref>.
        /// </summary>
        /// <param name="equalColumnsCount">Specifies the count of the equal width columns in the collection.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="equalColumnsCount" /> is less than <b>1</b>.</exception>
        public SectionColumnCollection(int equalColumnsCount)
            : this(equalColumnsCount, DefaultColumnSpacing, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnCollection"/> with a specified number of <paramref name="equalColumnsCount">equal width columns</paramref> and a specified <paramref name="columnSpacing">spacing between them</paramref>.
        /// </summary>
        /// <param name="equalColumnsCount">Specifies the count of the equal width columns in the collection.</param>
        /// <param name="columnSpacing">Specifies the space between the columns, when they are with equal width.</param>
        /// <param name="hasSeparator">Specifies if the collection should have <see cref="HasColumnsSeparator">separator</see>.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="equalColumnsCount" /> is less than <b>1</b>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="columnSpacing" /> is less than <b>0</b>.</exception>
        public SectionColumnCollection(int equalColumnsCount, double columnSpacing = DefaultColumnSpacing, bool hasSeparator = false)
            : this()
        {
            Guard.ThrowExceptionIfLessThan(1, equalColumnsCount, "equalColumnsCount");
            Guard.ThrowExceptionIfLessThan(0, columnSpacing, "columnSpacing");
            // Equal-width mode stores only the count, so the columns list stays empty and Count is
            // 0.
            this.CountOfEqualWidthColumns = equalColumnsCount;
            this.AreColumnsWithEqualWidth = true;
            this.SpacingBetweenEqualColumns = columnSpacing;
            this.HasColumnsSeparator = hasSeparator;
        }

        /// <summary>
        /// Gets a <see cref="SectionColumn"/> in the list from a certain index.
        /// </summary>
        /// <param name="index">The index from which the needed <see cref="SectionColumn"/> should be retrieved.</param>
        internal SectionColumn this[int index]
        {
            get
            {
                return this.columns[index];
            }
        }

        /// <summary>
        /// Gets the count of the <see cref="SectionColumn">columns</see>, which the collection contains.
        /// </summary>
        /// <remarks>
        /// It may be different than <see cref="CountOfEqualWidthColumns"/>
        /// The <see cref="Count"/> is the actual number of columns, which have custom width and the <see cref="CountOfEqualWidthColumns"/> is the number of columns,
        /// when the collection is with equal width columns and they all have the same width.
        /// </remarks>
        internal int Count
        {
            get
            {
                return this.columns.Count;
            }
        }

        /// <summary>
        /// Specifies the number of columns when the collection is with equal width columns.
        /// </summary>
        internal int? CountOfEqualWidthColumns
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies if the collection is with columns with equal width.
        /// </summary>
        internal bool? AreColumnsWithEqualWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the space between columns when the collection columns are with equal width.
        /// </summary>
        internal double? SpacingBetweenEqualColumns
        {
            get;
            set;
        }

        internal bool HasColumnsSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Get the actual number of the <see cref="SectionColumn"/> in the current collection.
        /// </summary>
        internal int ActualCount
        {
            get
            {
                // The equal-width count wins when set; otherwise the count of explicit columns is
                // used. For example, three equal columns give 3 although Count is 0.
                return this.CountOfEqualWidthColumns ?? this.Count;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="SectionColumnCollection"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}"/> of <see cref="SectionColumn"/> that can be used to iterate through the <see cref="SectionColumnCollection" />.</returns>
        public IEnumerator<SectionColumn> GetEnumerator()
        {
            return this.columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        internal SectionColumnCollection Clone()
        {
            // The constructor clones each column and sets AreColumnsWithEqualWidth to false, then
            // the initializer restores all four settings from the source.
            return new SectionColumnCollection(this.columns)
            {
                AreColumnsWithEqualWidth = this.AreColumnsWithEqualWidth,
                CountOfEqualWidthColumns = this.CountOfEqualWidthColumns,
                SpacingBetweenEqualColumns = this.SpacingBetweenEqualColumns,
                HasColumnsSeparator = this.HasColumnsSeparator
            };
        }

        internal void Add(SectionColumn sectionColumn)
        {
            this.columns.Add(sectionColumn);
        }

        private void AddColumns(IEnumerable<SectionColumn> sectionColumns)
        {
            foreach (var sectionColumn in sectionColumns)
            {
                this.Add(sectionColumn.Clone());
            }
        }
    }
}
