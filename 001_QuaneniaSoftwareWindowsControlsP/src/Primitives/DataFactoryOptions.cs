namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
    using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    /// <summary>
    /// Provides options for the <see cref="IDataFactory.GetDataAccessors"/> method.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct DataFactoryOptions {
        private bool areAttachedPropertiesBrowsable;
        private bool? areInheritedPropertiesBrowsable;
        private Attribute[] browsableAttributes;
        private CategoryEditor[] categoryEditors;
        private bool isCategorized;
        private string miscCategoryTitle;
        private IDataAccessor parentAccessor;
        private IPropertyDataAccessor[] properties;
        private PropertyGridPropertyExpandability propertyExpandability;

        /// <summary>
        /// Gets or sets a value indicating whether attached properties are browsable.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if attached properties are browsable; otherwise, <see langword="false" />.
        /// The default is <see langword="false" />.
        /// </value>
        public bool AreAttachedPropertiesBrowsable {
            get { return this.areAttachedPropertiesBrowsable; }
            set { this.areAttachedPropertiesBrowsable = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether inherited properties are browsable.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if inherited properties are browsable; otherwise, <see langword="false" />.
        /// The default is <see langword="null" />.
        /// </value>
        public bool? AreInheritedPropertiesBrowsable {
            get { return this.areInheritedPropertiesBrowsable; }
            set { this.areInheritedPropertiesBrowsable = value; }
        }

        /// <summary>
        /// Gets or sets an array of <see cref="Attribute">attributes</see> used to determine property browsability.
        /// </summary>
        /// <value>An array of parameters used to determine browsability.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public Attribute[] BrowsableAttributes {
            get { return this.browsableAttributes; }
            set { this.browsableAttributes = value; }
        }

        /// <summary>
        /// Gets or sets an array of <see cref="CategoryEditor">CategoryEditors</see> associated with particular property and/or category names.
        /// </summary>
        /// <value>An array of <see cref="CategoryEditor">CategoryEditors</see>.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public CategoryEditor[] CategoryEditors {
            get { return this.categoryEditors; }
            set { this.categoryEditors = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether data accessors are categorized.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if data accessors are categorized; otherwise, <see langword="false" />.
        /// </value>
        public bool IsCategorized {
            get { return this.isCategorized; }
            set { this.isCategorized = value; }
        }

        /// <summary>
        /// Gets or sets the title for miscellaneous properties.
        /// </summary>
        /// <value>
        /// The title for miscellaneous properties.
        /// </value>
        public string MiscCategoryTitle {
            get { return this.miscCategoryTitle; }
            set { this.miscCategoryTitle = value; }
        }

        /// <summary>
        /// Gets or sets the parent data accessor.
        /// </summary>
        /// <value>The parent data accessor.</value>
        public IDataAccessor ParentAccessor {
            get { return this.parentAccessor;  }
            set { this.parentAccessor = value; }
        }

        /// <summary>
        /// Gets or sets an array of property data accessors.
        /// </summary>
        /// <value>An array of property data accessors.</value>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public IPropertyDataAccessor[] Properties {
            get { return this.properties; }
            set { this.properties = value; }
        }

        /// <summary>
        /// Gets or sets how properties are expandable.
        /// </summary>
        /// <value>
        /// One of the <see cref="PropertyGridPropertyExpandability"/> enumeration values that specifies how properties are expandable.
        /// </value>
        public PropertyGridPropertyExpandability PropertyExpandability {
            get { return this.propertyExpandability; }
            set { this.propertyExpandability = value; }
        }
    }
}
