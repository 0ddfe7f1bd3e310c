using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public abstract partial class GridViewBoundColumnBase
    {
        public static readonly DependencyProperty DataTypeProperty =
            DependencyProperty.Register("DataType", typeof(Type), typeof(GridViewBoundColumnBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ValidatesOnDataErrorsProperty =
            DependencyProperty.Register("ValidatesOnDataErrors", typeof(GridViewValidationMode), typeof(GridViewBoundColumnBase), new PropertyMetadata(GridViewValidationMode.Default));

        public static readonly DependencyProperty IsGroupableProperty =
            DependencyProperty.Register("IsGroupable", typeof(bool), typeof(GridViewBoundColumnBase), new PropertyMetadata(true));

        public static readonly DependencyProperty DataFormatStringProperty =
            DependencyProperty.Register("DataFormatString", typeof(string), typeof(GridViewBoundColumnBase), new PropertyMetadata(null));

        private Binding dataMemberBinding;
        private Binding displayBinding;
        private Func<object, object> memberAccess;
        private Type memberAccessType;

        /// <summary>
        /// The binding to the member of the item that the column shows and edits.
        /// </summary>
        public Binding DataMemberBinding
        {
            get
            {
                return this.dataMemberBinding;
            }

            set
            {
                if (this.dataMemberBinding != value)
                {
                    this.dataMemberBinding = value;
                    this.ClearCachedValue();
                    this.RefreshDataRelatedProperties();
                    this.OnPropertyChanged("DataMemberBinding");
                }
            }
        }

        /// <summary>
        /// The binding the cells show in view mode; the data member binding unless set.
        /// </summary>
        public Binding DisplayBinding
        {
            get { return this.displayBinding ?? this.dataMemberBinding; }
            set { this.displayBinding = value; }
        }

        /// <summary>
        /// The type of the bound member; read from the items when not set.
        /// </summary>
        public Type DataType
        {
            get { return (Type)this.GetValue(DataTypeProperty); }
            set { this.SetValue(DataTypeProperty, value); }
        }

        public GridViewValidationMode ValidatesOnDataErrors
        {
            get { return (GridViewValidationMode)this.GetValue(ValidatesOnDataErrorsProperty); }
            set { this.SetValue(ValidatesOnDataErrorsProperty, value); }
        }

        public bool IsGroupable
        {
            get { return (bool)this.GetValue(IsGroupableProperty); }
            set { this.SetValue(IsGroupableProperty, value); }
        }

        /// <summary>
        /// The format of exported values: DataFormatString, else the StringFormat of the binding.
        /// </summary>
        public override string DataFormatString
        {
            get
            {
                string format = (string)this.GetValue(DataFormatStringProperty);
                return format ?? (this.DisplayBinding != null ? this.DisplayBinding.StringFormat : null);
            }
        }

        /// <summary>
        /// The property of the items that the data member binding names, when the items have it.
        /// </summary>
        public ItemPropertyInfo ItemPropertyInfo { get; internal set; }

        /// <summary>
        /// The type of the items the column reads.
        /// </summary>
        internal Type ItemType { get; private set; }

        /// <summary>
        /// A column without its own unique name is named after its member.
        /// </summary>
        public override string UniqueName
        {
            get
            {
                string name = base.UniqueName;
                return !string.IsNullOrEmpty(name) ? name : this.GetDataMemberName();
            }

            set
            {
                base.UniqueName = value;
            }
        }

        /// <summary>
        /// A bound column without a sort member sorts by its data member.
        /// </summary>
        public override string EffectiveSortMemberPath
        {
            get { return !string.IsNullOrEmpty(this.SortMemberPath) ? this.SortMemberPath : this.GetDataMemberName(); }
        }

        /// <summary>
        /// True when the data member binding gives a value for null targets.
        /// </summary>
        internal bool HasBindingTargetNullValue
        {
            get { return this.dataMemberBinding != null && this.dataMemberBinding.TargetNullValue != DependencyProperty.UnsetValue; }
        }

        /// <summary>
        /// The path of the data member binding, or empty.
        /// </summary>
        internal string GetDataMemberName()
        {
            return this.dataMemberBinding != null && this.dataMemberBinding.Path != null ? this.dataMemberBinding.Path.Path : string.Empty;
        }

        /// <summary>
        /// The column's own validation mode, unless the grid validates less.
        /// </summary>
        internal GridViewValidationMode GetEffectiveValidationMode()
        {
            if (this.DataControl != null && HasDefaultValue(ValidatesOnDataErrorsProperty, this))
            {
                return this.DataControl.ValidatesOnDataErrors;
            }

            return this.ValidatesOnDataErrors;
        }

        /// <summary>
        /// A bound column edits when it is not read-only, its member can be written and the grid
        /// is not read-only.
        /// </summary>
        public override bool CanEdit(object item)
        {
            if (this.IsReadOnly || this.dataMemberBinding == null || (this.DataControl != null && this.DataControl.IsReadOnly))
            {
                return false;
            }

            return this.ItemPropertyInfo == null || !this.ItemPropertyInfo.IsReadOnly();
        }

        internal bool CanGroup()
        {
            return this.IsGroupable && !string.IsNullOrEmpty(this.EffectiveGroupMemberPath);
        }

        /// <summary>
        /// The value of the bound member of the item, read through the member's property.
        /// </summary>
        internal object GetValueForItem(object item)
        {
            if (item == null)
            {
                return null;
            }

            if (this.ItemPropertyInfo != null)
            {
                return this.ItemPropertyInfo.GetValue(item);
            }

            if (this.memberAccess == null || this.memberAccessType != item.GetType())
            {
                this.memberAccessType = item.GetType();
                string path = this.GetDataMemberName();
                PropertyDescriptor property = string.IsNullOrEmpty(path) ? null : TypeDescriptor.GetProperties(item)[path];
                this.memberAccess = property != null ? (Func<object, object>)property.GetValue : (Func<object, object>)(x => x);
            }

            return this.memberAccess(item);
        }

        /// <summary>
        /// A cell of a bound column shows the value of the member, formatted by the binding's
        /// StringFormat.
        /// </summary>
        protected internal override object GetCellContent(object item)
        {
            object value = this.GetValueForItem(item);
            Binding display = this.DisplayBinding;
            if (display != null && display.Converter != null)
            {
                value = display.Converter.Convert(value, typeof(object), display.ConverterParameter, display.ConverterCulture ?? System.Globalization.CultureInfo.CurrentCulture);
            }

            return value;
        }

        /// <summary>
        /// Writes a pasted value to the bound member, converted to the member's type.
        /// </summary>
        public override void OnPastingCellClipboardContent(object item, object value)
        {
            this.SetPropertyValue(item, value);
        }

        internal void SetPropertyValue(object item, object value)
        {
            if (item == null || this.ItemPropertyInfo == null || this.ItemPropertyInfo.IsReadOnly())
            {
                return;
            }

            Type type = Nullable.GetUnderlyingType(this.ItemPropertyInfo.PropertyType) ?? this.ItemPropertyInfo.PropertyType;
            object converted = value;
            if (value != null && !type.IsInstanceOfType(value))
            {
                TypeConverter converter = TypeDescriptor.GetConverter(type);
                converted = converter.CanConvertFrom(value.GetType()) ? converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
            }

            this.ItemPropertyInfo.SetValue(item, converted);
        }

        /// <summary>
        /// Forgets the member accessor made for the last item type.
        /// </summary>
        internal void ClearCachedValue()
        {
            this.memberAccess = null;
            this.memberAccessType = null;
        }

        /// <summary>
        /// Forgets the item whose value the column read last.
        /// </summary>
        internal void ClearOldItemReference()
        {
            this.ClearCachedValue();
        }

        internal void ClearOldItemReference(object item)
        {
            if (item != null && item.GetType() == this.memberAccessType)
            {
                this.ClearCachedValue();
            }
        }

        /// <summary>
        /// Finds the member's property among the grid's item properties and takes its type.
        /// </summary>
        internal override void RefreshDataRelatedProperties()
        {
            this.ItemPropertyInfo = null;
            if (this.DataControl == null || this.dataMemberBinding == null)
            {
                return;
            }

            string path = this.GetDataMemberName();
            var properties = this.DataControl.Items.ItemProperties;
            this.ItemPropertyInfo = properties != null ? properties.FirstOrDefault(p => p.Name == path) : null;
            this.ItemType = this.DataControl.Items.ItemType;
            if (this.ItemPropertyInfo != null && HasDefaultValue(DataTypeProperty, this))
            {
                this.DataType = this.ItemPropertyInfo.PropertyType;
            }
        }

        /// <summary>
        /// The error messages an item reports for a property (an empty name asks for the item's
        /// own errors), from the sources the validation type names.
        /// </summary>
        internal static IEnumerable<string> GetDataErrorValidationErrors(object item, string propertyName, GridViewValidationType validationType)
        {
            var results = new List<string>();
            IDataErrorInfo dataErrorInfo = item as IDataErrorInfo;
            if (dataErrorInfo != null && validationType.IsGridViewValidationTypeSet(GridViewValidationType.IDataErrorInfo))
            {
                string error = string.IsNullOrEmpty(propertyName) ? dataErrorInfo.Error : dataErrorInfo[propertyName];
                if (!string.IsNullOrEmpty(error))
                {
                    results.Add(error);
                }
            }

            INotifyDataErrorInfo notifyDataErrorInfo = item as INotifyDataErrorInfo;
            if (notifyDataErrorInfo != null && validationType.IsGridViewValidationTypeSet(GridViewValidationType.INotifyDataErrorInfo))
            {
                var errors = notifyDataErrorInfo.GetErrors(string.IsNullOrEmpty(propertyName) ? null : propertyName);
                if (errors != null)
                {
                    results.AddRange(errors.Cast<object>().Select(error => Convert.ToString(error, System.Globalization.CultureInfo.CurrentCulture)).Where(error => !string.IsNullOrEmpty(error)));
                }
            }

            return results;
        }
    }

    public partial class GridViewDataColumn
    {
        public static readonly DependencyProperty IsCellMergingEnabledProperty =
            DependencyProperty.Register("IsCellMergingEnabled", typeof(bool), typeof(GridViewDataColumn), new PropertyMetadata(true));

        /// <summary>
        /// False keeps the column's cells apart when the grid merges equal cells.
        /// </summary>
        public bool IsCellMergingEnabled
        {
            get { return (bool)this.GetValue(IsCellMergingEnabledProperty); }
            set { this.SetValue(IsCellMergingEnabledProperty, value); }
        }
    }
}
