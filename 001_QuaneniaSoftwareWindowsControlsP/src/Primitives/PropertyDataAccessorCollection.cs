namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
  /// <summary>
  /// Represents a strongly-typed collection of <see cref="IPropertyDataAccessor"/> objects.
  /// </summary>
  public class PropertyDataAccessorCollection : LogicalChildrenCollection<IPropertyDataAccessor> {

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyDataAccessorCollection"/> class.
    /// </summary>
    public PropertyDataAccessorCollection()
      : base(null) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyDataAccessorCollection"/> class.
    /// </summary>
    public PropertyDataAccessorCollection(ILogicalParent parent)
      : base(parent) {
    }

    /// <summary>
    /// Gets the collection item with a specific name; otherwise, <see langword="null"/>.
    /// </summary>
    /// <param name="name">The name of the item to retrieve.</param>
    public IPropertyDataAccessor this[string name] {
      get {
        IPropertyDataAccessor result = null;
        // The first accessor whose name matches wins, so duplicate names hide later entries; null
        // entries are skipped, and with no match the result stays null.
        foreach (IPropertyDataAccessor dataAccessor in this) {
          // Names are compared with ordinal, case-sensitive string equality, and a null name
          // matches an accessor whose name is null.
          if ((dataAccessor != null) && (dataAccessor.ValueName == name)) {
            result = dataAccessor;
            break;
          }
        }

        return result;
      }
    }

  }

}
