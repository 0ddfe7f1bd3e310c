namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;
    using Telerik.Windows.Controls.Data.PropertyGrid.Converters;
    using Telerik.Windows.Data;

    public enum NestedPropertiesVisibility
    {
        Collapsed,
        Visible
    }

    public enum RenderMode
    {
        Hierarchical,
        Flat
    }

    public enum PropertyGridLayoutStates
    {
        Flat,
        Grouped
    }

    /// <summary>
    /// Data of <see cref="RadPropertyGrid.AutoGeneratingPropertyDefinition"/>.
    /// </summary>
    public class AutoGeneratingPropertyDefinitionEventArgs : CancelEventArgs
    {
        public AutoGeneratingPropertyDefinitionEventArgs(PropertyDefinition propertyDefinition)
        {
            this.PropertyDefinition = propertyDefinition;
        }

        public PropertyDefinition PropertyDefinition { get; set; }
    }

    /// <summary>
    /// The property a definition shows: its name, type and descriptor (a property descriptor or
    /// property info).
    /// </summary>
    public class SourcePropertyInfo
    {
        public SourcePropertyInfo(string name, Type propertyType, object descriptor)
        {
            this.Name = name;
            this.PropertyType = propertyType;
            this.Descriptor = descriptor;
        }

        public string Name { get; private set; }

        public Type PropertyType { get; private set; }

        public object Descriptor { get; private set; }

        public bool IsReadOnly
        {
            get
            {
                PropertyDescriptor descriptor = this.Descriptor as PropertyDescriptor;
                if (descriptor != null)
                {
                    return descriptor.IsReadOnly;
                }
                PropertyInfo info = this.Descriptor as PropertyInfo;
                return info == null || !info.CanWrite;
            }
        }

        public object GetValue(object item)
        {
            if (item == null)
            {
                return null;
            }
            PropertyDescriptor descriptor = this.Descriptor as PropertyDescriptor;
            if (descriptor != null)
            {
                return descriptor.GetValue(item);
            }
            PropertyInfo info = this.Descriptor as PropertyInfo;
            return info != null ? info.GetValue(item, null) : null;
        }

        public T GetAttribute<T>() where T : Attribute
        {
            PropertyDescriptor descriptor = this.Descriptor as PropertyDescriptor;
            if (descriptor != null)
            {
                return descriptor.Attributes.OfType<T>().FirstOrDefault();
            }
            MemberInfo info = this.Descriptor as MemberInfo;
            return info != null ? info.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault() : null;
        }
    }

    /// <summary>
    /// One property shown in a <see cref="RadPropertyGrid"/>: its name, group and order, the binding
    /// its editor uses, and the properties nested in it. It also serves as the context in which a
    /// type converter lists the standard values of the property.
    /// </summary>
    public class PropertyDefinition : DependencyObject, INotifyPropertyChanged, ITypeDescriptorContext
    {
        private string displayName;
        private string description;
        private string groupName;
        private int orderIndex;
        private bool isReadOnly;
        private bool isExpanded;
        private Visibility visibility = Visibility.Visible;
        private string searchString;
        private RadPropertyGrid parentPropertyGrid;

        public PropertyDefinition()
        {
            this.NestedProperties = new PropertyDefinitionCollection { PropertyDefinitionOwner = this };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName { get { return this.displayName; } set { this.Set(ref this.displayName, value, "DisplayName"); } }
        public string Description { get { return this.description; } set { this.Set(ref this.description, value, "Description"); } }
        public string GroupName { get { return this.groupName; } set { this.Set(ref this.groupName, value, "GroupName"); } }
        public int OrderIndex { get { return this.orderIndex; } set { this.Set(ref this.orderIndex, value, "OrderIndex"); } }
        public bool IsReadOnly { get { return this.isReadOnly; } set { this.Set(ref this.isReadOnly, value, "IsReadOnly"); } }
        public bool IsExpanded { get { return this.isExpanded; } set { this.Set(ref this.isExpanded, value, "IsExpanded"); } }
        public Visibility Visibility { get { return this.visibility; } set { this.Set(ref this.visibility, value, "Visibility"); } }

        /// <summary>
        /// The binding to the property, relative to the item; the editor binds through a copy.
        /// </summary>
        public BindingBase Binding { get; set; }

        public SourcePropertyInfo SourceProperty { get; set; }

        public EditorAttribute EditorAttribute { get; set; }

        public bool IsAutogenerated { get; internal set; }

        public PropertyDefinitionCollection NestedProperties { get; private set; }

        public PropertyDefinition ParentProperty { get; internal set; }

        public RadPropertyGrid ParentPropertyGrid
        {
            get
            {
                return this.parentPropertyGrid;
            }
            internal set
            {
                this.parentPropertyGrid = value;
                this.NestedProperties.SetParentPropertyGrid(value);
            }
        }

        /// <summary>
        /// The binding path from the item: the parent's path, then this property's.
        /// </summary>
        public string AutoGeneratedPath
        {
            get
            {
                Binding binding = this.Binding as Binding;
                string path = binding != null && binding.Path != null ? binding.Path.Path : string.Empty;
                return this.ParentProperty != null && !string.IsNullOrEmpty(this.ParentProperty.AutoGeneratedPath) ? this.ParentProperty.AutoGeneratedPath + "." + path : path;
            }
        }

        /// <summary>
        /// Whether the filter text matches: it is in the display name, or in that of a nested property.
        /// </summary>
        public bool IsFiltered
        {
            get
            {
                return string.IsNullOrEmpty(this.searchString)
                    || (this.DisplayName != null && this.DisplayName.IndexOf(this.searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    || this.NestedProperties.Any(p => p.IsFiltered);
            }
        }

        internal string SearchString
        {
            get
            {
                return this.searchString;
            }
            set
            {
                this.searchString = value;
                this.NestedProperties.SearchString = value;
                this.OnPropertyChanged("IsFiltered");
            }
        }

        IContainer ITypeDescriptorContext.Container
        {
            get { return null; }
        }

        object ITypeDescriptorContext.Instance
        {
            get { return this.ParentPropertyGrid != null ? this.ParentPropertyGrid.Item : null; }
        }

        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
        {
            get { return this.SourceProperty != null ? this.SourceProperty.Descriptor as PropertyDescriptor : null; }
        }

        bool ITypeDescriptorContext.OnComponentChanging()
        {
            return !this.IsReadOnly;
        }

        void ITypeDescriptorContext.OnComponentChanged()
        {
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return null;
        }

        /// <summary>
        /// A definition of a property read from its descriptor: display name, description and
        /// category from its attributes, a two-way binding to it (through the property's type
        /// converter, if it names one).
        /// </summary>
        internal static PropertyDefinition FromDescriptor(PropertyDescriptor descriptor)
        {
            DisplayAttribute display = descriptor.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
            Binding binding = new Binding(descriptor.Name) { Mode = descriptor.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay };
            TypeConverterAttribute converterAttribute = descriptor.Attributes.OfType<TypeConverterAttribute>().FirstOrDefault(a => !string.IsNullOrEmpty(a.ConverterTypeName));
            if (converterAttribute != null && descriptor.Converter != null)
            {
                binding.Converter = new TypeConverterWrapper(descriptor.Converter);
            }

            return new PropertyDefinition
            {
                DisplayName = descriptor.DisplayName,
                Description = descriptor.Description,
                GroupName = descriptor.Category,
                OrderIndex = display != null && display.GetOrder().HasValue ? display.GetOrder().Value : 0,
                IsReadOnly = descriptor.IsReadOnly,
                Binding = binding,
                SourceProperty = new SourcePropertyInfo(descriptor.Name, descriptor.PropertyType, descriptor),
                EditorAttribute = descriptor.Attributes.OfType<EditorAttribute>().FirstOrDefault(),
                IsAutogenerated = true
            };
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                this.OnPropertyChanged(propertyName);
            }
        }
    }

    /// <summary>
    /// A group of property definitions with the same group name.
    /// </summary>
    public class GroupDefinition : INotifyPropertyChanged
    {
        private bool isExpanded = true;
        private Style groupContainerStyle;

        public GroupDefinition(string name, IEnumerable<PropertyDefinition> elements)
        {
            this.Name = name;
            this.Elements = elements.ToList();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; private set; }

        public string DisplayName
        {
            get { return this.Name; }
        }

        public IList<PropertyDefinition> Elements { get; private set; }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        public Style GroupContainerStyle
        {
            get
            {
                return this.groupContainerStyle;
            }
            set
            {
                if (this.groupContainerStyle != value)
                {
                    this.groupContainerStyle = value;
                    this.OnPropertyChanged("GroupContainerStyle");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The properties of several items at once, as one property set.
    /// </summary>
    public class PropertySetViewModel
    {
        public PropertySet CurrentPropertySet { get; set; }
    }

    /// <summary>
    /// Keeps the list of shown items that the grid's commands move through.
    /// </summary>
    public class PropertyGridCommandProvider
    {
        public IList<object> SourceList { get; private set; }

        internal void UpdateSourceList(IEnumerable<object> items)
        {
            this.SourceList = items != null ? items.ToList() : new List<object>();
        }
    }
}
