using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
    /// <summary>
    /// Provides a <see cref="IPropertyDataAccessor"/> that accesses, and merges from, multiple propery data accessors.
    /// </summary>
    public class MergedPropertyDataAccessor : CachedPropertyDataAccessorBase, IDataErrorInfo {
        private IPropertyDataAccessor parent;
        private PropertyChangedEventHandler propertyChangedHandler;
        private IList<IPropertyDataAccessor> propertyDataAccessors;

        /// <summary>
        /// Initializes a new instance of the <see cref="MergedPropertyDataAccessor"/> class.
        /// </summary>
        /// <param name="propertyDataAccessors">A <see cref="IList{T}"/> of <see cref="IPropertyDataAccessor"/> instances to merge.</param>
        /// <exception cref="ArgumentException"><paramref name="propertyDataAccessors"/> has no members.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="propertyDataAccessors"/> is <see langword="null"/> or contains a <see langword="null"/> member.</exception>
        public MergedPropertyDataAccessor(IList<IPropertyDataAccessor> propertyDataAccessors)
            : this(null, propertyDataAccessors) {
        }
        private FlagManager flag = new FlagManager();
        /// <summary>
        /// Initializes a new instance of the <see cref="MergedPropertyDataAccessor"/> class.
        /// </summary>
        /// <param name="parent">The parent <see cref="IPropertyDataAccessor"/>.</param>
        /// <param name="propertyDataAccessors">A <see cref="IList{T}"/> of <see cref="IPropertyDataAccessor"/> instances to merge.</param>
        /// <exception cref="ArgumentException"><paramref name="propertyDataAccessors"/> has no members.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="propertyDataAccessors"/> is <see langword="null"/> or contains a <see langword="null"/> member.</exception>
        public MergedPropertyDataAccessor(IPropertyDataAccessor parent, IList<IPropertyDataAccessor> propertyDataAccessors) {
            // Validate the parameters
            if (propertyDataAccessors == null) throw new ArgumentNullException("propertyDataAccessors");
            if (propertyDataAccessors.Count == 0) throw new ArgumentException("propertyDataAccessors must contain at least one property data accessor.", "propertyDataAccessors");
            foreach (IPropertyDataAccessor propertyDataAccessor in propertyDataAccessors)
                if (propertyDataAccessor == null) throw new ArgumentNullException("propertyDataAccessors", "All supplied property data accessors must be nonnull.");

            this.parent = parent;
            this.propertyDataAccessors = propertyDataAccessors;

            // Listen for changes on the property data accessors
            this.propertyChangedHandler = new PropertyChangedEventHandler(this.OnPropertyDataAccessorPropertyChanged);
            foreach (IPropertyDataAccessor propertyDataAccessor in propertyDataAccessors) {
                INotifyPropertyChanged notifier = propertyDataAccessor as INotifyPropertyChanged;
                if (notifier != null) notifier.PropertyChanged += this.propertyChangedHandler;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        string IDataErrorInfo.Error {
            get {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    IDataErrorInfo errorInfo = propertyDataAccessor as IDataErrorInfo;
                    if (errorInfo != null) {
                        string value = errorInfo.Error;
                        if (string.IsNullOrEmpty(value) == false) return value;
                    }
                }
                return null;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        string IDataErrorInfo.this[string columnName] {
            get {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    IDataErrorInfo errorInfo = propertyDataAccessor as IDataErrorInfo;
                    if (errorInfo != null) {
                        string value = errorInfo[columnName];
                        if (string.IsNullOrEmpty(value) == false) return value;
                    }
                }
                return null;
            }
        }

        private void OnPropertyDataAccessorPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (this.UpdatingValue == true) return;
            this.OnIsModifiedChanged();
            this.OnValueChanged();
        }

        private bool UpdatingValue {
            get {
                return this.flag[Flags.IsSetting];
            }
            set {
                this.flag[Flags.IsSetting] = value;
            }
        }

        /// <summary>
        /// Gets whether the property value can be reset.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the property value can be reset; otherwise, <see langword="false"/>.  The default is <see langword="false"/>.
        /// </value>
        public override bool CanReset {
            get {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    if (propertyDataAccessor.CanReset == false) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the category of the property.
        /// </summary>
        /// <returns>
        /// The category of the property.
        /// </returns>
        protected override string CategoryInternal {
            get {
                return this.PropertyDataAccessors[0].Category;
            }
        }

        /// <summary>
        /// Gets the type converter for the data value.
        /// </summary>
        /// <value>
        /// The type converter for the data value.  The default is <see langword="null"/>.
        /// </value>
        protected override TypeConverter ConverterInternal {
            get {
                return this.PropertyDataAccessors[0].Converter;
            }
        }

        /// <summary>
        /// Gets the property description.
        /// </summary>
        /// <returns>
        /// The property description.
        /// </returns>
        protected override string DescriptionInternal {
            get {
                return this.PropertyDataAccessors[0].Description;
            }
        }

        /// <summary>
        /// Gets the property display name.
        /// </summary>
        /// <value>
        /// The property display name.
        /// </value>
        protected override string DisplayNameInternal {
            get {
                return this.PropertyDataAccessors[0].DisplayName;
            }
        }

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        /// <param name="disposing">
        /// Whether this object is being disposed via a call to <c>Dispose()</c>, as opposed to being finalized.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (this.propertyChangedHandler != null) {
                // Stop listening for changes on the property data accessors
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    INotifyPropertyChanged notifier = propertyDataAccessor as INotifyPropertyChanged;
                    if (notifier != null) notifier.PropertyChanged -= this.propertyChangedHandler;
                }
                this.propertyChangedHandler = null;
            }

            // Call the base Dispose
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets whether the property value is limited to the values supplied in the standard values.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the property value is limited to the values supplied in the standard values; otherwise, <see langword="false"/>.
        /// </returns>
        protected override bool IsLimitedToStandardValuesInternal {
            get {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    if (propertyDataAccessor.IsLimitedToStandardValues == true) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets whether the property can be merged across multiple instances.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the property can be merged; otherwise, <see langword="false"/>.
        /// </value>
        protected override bool IsMergableInternal {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets whether this property has been modified.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this property has been modified; otherwise, <see langword="false"/>.
        /// </value>
        protected override bool IsModifiedInternal {
            get {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    if (propertyDataAccessor.IsModified == true) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets whether the property is read-only.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the property is read-only; otherwise, <see langword="false"/>.  The default is <see langword="false"/>.
        /// </value>
        protected override bool IsReadOnlyInternal {
            get {
                foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                    if (propertyDataAccessor.IsReadOnly == true) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the property name data template.
        /// </summary>
        /// <value>
        /// The property name data template.  The default is <see langword="null"/>.
        /// </value>
        protected override DataTemplate NameTemplateInternal {
            get {
                return this.PropertyDataAccessors[0].NameTemplate;
            }
        }

        /// <summary>
        /// Gets the property name template key.
        /// </summary>
        /// <value>
        /// The property name template key, if one is defined; otherwise, <see langword="null"/>.  The default is <see langword="null"/>.
        /// </value>
        protected override object NameTemplateKeyInternal {
            get {
                return this.PropertyDataAccessors[0].NameTemplateKey;
            }
        }

        /// <summary>
        /// Gets the property name data template selector.
        /// </summary>
        /// <value>
        /// The property name data template selector.  The default is <see langword="null"/>.
        /// </value>
        protected override DataTemplateSelector NameTemplateSelectorInternal {
            get {
                return this.PropertyDataAccessors[0].NameTemplateSelector;
            }
        }

        /// <summary>
        /// Gets the parent <see cref="IPropertyDataAccessor"/>.
        /// </summary>
        /// <value>
        /// The parent <see cref="IPropertyDataAccessor"/>.
        /// </value>
        public override IPropertyDataAccessor Parent {
            get {
                return this.parent;
            }
        }

        /// <summary>
        /// Gets the <see cref="IList{T}"/> of <see cref="IPropertyDataAccessor"/> instances to merge.
        /// </summary>
        /// <value>
        /// The <see cref="IList{T}"/> of <see cref="IPropertyDataAccessor"/> instances to merge.
        /// </value>
        public IList<IPropertyDataAccessor> PropertyDataAccessors {
            get {
                return this.propertyDataAccessors;
            }
            private set {
                this.propertyDataAccessors = value;
            }
        }

        /// <summary>
        /// Resets the property value.
        /// </summary>
        public override void Reset() {
            foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                propertyDataAccessor.Reset();
            }
        }

        /// <summary>
        /// Gets the property standard values as a collection.
        /// </summary>
        /// <returns>
        /// The property standard values inside a generic <see cref="IEnumerable{T}"/> collection.
        /// </returns>
        protected override System.Collections.IEnumerable StandardValuesInternal {
            get {
                return this.PropertyDataAccessors[0].StandardValues;
            }
        }

        /// <summary>
        /// Gets the property standard values as a collection of strings.
        /// </summary>
        /// <returns>
        /// The property standard values as a collection of strings.
        /// </returns>
        protected override IEnumerable<string> StandardValuesAsStringsInternal {
            get {
                return this.PropertyDataAccessors[0].StandardValuesAsStrings;
            }
        }

        /// <summary>
        /// Gets the target object from which properties are being accessed.
        /// </summary>
        /// <value>
        /// The target object from which properties are being accessed.
        /// </value>
        public override object Target {
            get {
                object[] result = new object[this.PropertyDataAccessors.Count];
                for (int index = 0; index < this.PropertyDataAccessors.Count; index++)
                    result[index] = this.PropertyDataAccessors[index].Target;
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        /// <value>
        /// The property value.
        /// </value>
        protected override object ValueInternal {
            get {
                object result = this.PropertyDataAccessors[0].Value;
                if (result != null) {
                    for (int index = 1; index < this.PropertyDataAccessors.Count; index++) {
                        if (!result.Equals(this.PropertyDataAccessors[index].Value)) return null; // All values must be the same
                    }
                    return result;
                }
                return null;
            }
            set {
                this.UpdatingValue = true;

                try {
                    foreach (IPropertyDataAccessor propertyDataAccessor in this.PropertyDataAccessors) {
                        propertyDataAccessor.Value = value;
                    }
                }
                finally {
                    this.UpdatingValue = false;
                    this.OnIsModifiedChanged();
                    this.OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets the friendly name of the value type.
        /// </summary>
        /// <value>The friendly name of the value type.</value>
        protected override string ValueNameInternal {
            get {
                return this.PropertyDataAccessors[0].ValueName;
            }
        }

        /// <summary>
        /// Gets all property values as a collection.
        /// </summary>
        /// <value>
        /// All property values as a collection.
        /// </value>
        protected override object[] ValuesInternal {
            get {
                object[] result = new object[this.PropertyDataAccessors.Count];
                for (int index = 0; index < this.PropertyDataAccessors.Count; index++)
                    result[index] = this.PropertyDataAccessors[index].Value;
                return result;
            }
        }

        /// <summary>
        /// Gets the property value data template.
        /// </summary>
        /// <value>
        /// The property value data template.  The default is <see langword="null"/>.
        /// </value>
        protected override DataTemplate ValueTemplateInternal {
            get {
                return this.PropertyDataAccessors[0].ValueTemplate;
            }
        }

        /// <summary>
        /// Gets the property value template key.
        /// </summary>
        /// <value>
        /// The property value template key, if one is defined; otherwise, <see langword="null"/>.  The default is <see langword="null"/>.
        /// </value>
        protected override object ValueTemplateKeyInternal {
            get {
                return this.PropertyDataAccessors[0].ValueTemplateKey;
            }
        }

        /// <summary>
        /// Gets the property value data template selector.
        /// </summary>
        /// <value>
        /// The property value data template selector.  The default is <see langword="null"/>.
        /// </value>
        protected override DataTemplateSelector ValueTemplateSelectorInternal {
            get {
                return this.PropertyDataAccessors[0].ValueTemplateSelector;
            }
        }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        protected override Type ValueTypeInternal {
            get {
                return this.PropertyDataAccessors[0].ValueType;
            }
        }

        /// <summary>
        /// Gets the individual flag bit values.
        /// </summary>
        [Flags]
        private enum Flags{
            /// <summary>
            /// Whether the value is being updated.
            /// </summary>
            IsSetting = 1 << 0
        }
        /// <summary>
        /// Represents the individual flag values using a bit-wise enum.
        /// </summary>
        private class FlagManager {
            private Flags flags;
            internal bool this[Flags flag] {
                get {
                    return (this.flags & flag) == flag;
                }
                set {
                    if (value)
                        this.flags |= flag;
                    else
                        this.flags &= ~flag;
                }
            }
        }
    }
}
