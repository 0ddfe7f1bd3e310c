/*
 * Supplies the data behind a grid group header: the group, its descriptor, the column and a header
 * object built from them. The Header getter builds its value on first read from the column's group
 * header for the current group. For a bound column that value goes through a converter-and-format
 * function made from its display binding; for other columns it is formatted with the group header
 * format string. The function reads GroupDescriptor when it is built, so a descriptor assigned
 * after the function exists does not change it.
 */
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;

    /// <summary>
    /// Represents the view model for a group header.
    /// </summary>
    public class GroupViewModel : ViewModelBase
    {
        private IGroup group;
        private IGroupDescriptor groupDescriptor;
        private GridViewColumn column;
        private object header;
        /// <summary>
        /// Cached converter-and-format function, null until it is built for a bound column.
        /// </summary>
        private Func<object, object> convertedAndFormattedValueFunc;

        /// <summary>
        /// Gets/sets the current column.
        /// </summary>
        public GridViewColumn Column
        {
            get
            {
                return this.column;
            }
            set
            {
                if (this.column != value)
                {
                    this.column = value;
                    this.OnPropertyChanged("Column");
                    if (this.Column is GridViewBoundColumnBase)
                    {
                        // Rebuilt on each change to a bound column. Column is already assigned at
                        // this point, which GetEffectiveHeaderFormatString relies on.
                        this.convertedAndFormattedValueFunc = this.CreateFunc(((GridViewBoundColumnBase)this.Column).DisplayBinding, this.GetEffectiveHeaderFormatString());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the aggregate results.
        /// </summary>
        public AggregateResultCollection AggregateResults
        {
            get
            {
                QueryableCollectionViewGroup queryableCollectionViewGroup = this.Group as QueryableCollectionViewGroup;
                if (queryableCollectionViewGroup != null)
                {
                    return queryableCollectionViewGroup.AggregateResults;
                }

                // When the group is not a QueryableCollectionViewGroup, each call returns a new,
                // empty collection.
                return new AggregateResultCollection();
            }
        }

        /// <summary>
        /// Gets/sets the current group.
        /// </summary>
        public IGroup Group
        {
            get
            {
                return this.group;
            }
            set
            {
                if (this.group != value)
                {
                    this.group = value;
                    this.OnPropertyChanged("Group");
                }
            }
        }

        /// <summary>
        /// Gets/sets the current group descriptor.
        /// </summary>
        public IGroupDescriptor GroupDescriptor
        {
            get
            {
                return this.groupDescriptor;
            }
            set
            {
                if (this.groupDescriptor != value)
                {
                    this.groupDescriptor = value;
                    this.OnPropertyChanged("GroupDescriptor");
                }
            }
        }

        /// <summary>
        /// Gets/sets the header.
        /// </summary>
        public object Header
        {
            get
            {
                // A null header means it was never built or was cleared by setting null. The next
                // read then rebuilds it from the column, or from the group key when there is no
                // column.
                if (this.header == null)
                {
                    this.header = this.GetHeaderFromColumn();
                }

                return this.header;
            }
            set
            {
                // Assigning the same value still raises Header changed whenever the column yields
                // a non-null header, so listeners are notified again.
                if (this.header != value || (this.header == value && this.GetHeaderFromColumn() != null))
                {
                    this.header = value;
                    this.OnPropertyChanged("Header");
                }
            }
        }
               
        private Func<object, object> ConvertedAndFormattedValueFunc
        {
            get
            {
                var boundColumn = this.Column as GridViewBoundColumnBase;

                if (this.convertedAndFormattedValueFunc == null && boundColumn != null)
                {
                    this.convertedAndFormattedValueFunc = this.CreateFunc(boundColumn.DisplayBinding, this.GetEffectiveHeaderFormatString());
                }

                return this.convertedAndFormattedValueFunc;
            }
        }

        private Func<object, object> CreateFunc(Binding binding, string stringFormat)
        {
            // Starts from the identity function; the helper receives it together with the binding
            // and format and returns the function that is used.
            Func<object, object> result = (object o) => o;

            // For a column group descriptor the display binding is replaced by a copy that carries
            // only its path, string format and converter culture. Any converter or other setting
            // on the column's binding is not in the copy.
            if (this.GroupDescriptor is ColumnGroupDescriptor && binding != null)
            {
                binding = new Binding() {
                    Path = binding.Path,
                    StringFormat = binding.StringFormat,
                    ConverterCulture = binding.ConverterCulture
                };
            }

            result = BindingToExpressionHelper.ApplyBindingConverterAndStringFormat(binding, stringFormat, result);
            return result;
        }
      
        private object GetHeaderFromColumn()
        {
            if (this.Column == null)
            {
                // Without a column the raw group key is the header, or null when no group is set.
                return this.group == null ? null : this.group.Key;
            }

            var result = this.column.GetGroupHeader(this.group);

            // A visual element from the column is used as is, without conversion or formatting.
            if (result is FrameworkElement)
            {
                return result;
            }

            if (this.ConvertedAndFormattedValueFunc != null)
            {
                if (result == null)
                {
                    var boundColumn = this.Column as GridViewBoundColumnBase;
                    
                    // A null header from a bound column becomes its data member binding's
                    // TargetNullValue when one is set; otherwise it stays null.
                    if (boundColumn != null && boundColumn.HasBindingTargetNullValue)
                    {
                        result = boundColumn.DataMemberBinding.TargetNullValue;
                    }
                }
                else
                {
                    result = this.ConvertedAndFormattedValueFunc(result);
                }
            }
            else
            {
                // Non-bound columns format the value directly; for example, a prepared format of
                // "Group: {0}" with value 5 gives "Group: 5".
                result = string.Format(this.GetEffectiveHeaderFormatString(), result);
            }

            return result;
        }

        private string GetEffectiveHeaderFormatString()
        {
            // Needs a non-null Column; each caller reaches here only after checking or setting it.
            var formatString = this.Column.EffectiveGroupHeaderFormatString; 

            return BindingToExpressionHelper.PrepareStringFormat(formatString);
        }
    }
}
