namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    /// <summary>
    /// Provides data access methods encapsulating a <see cref="PropertyDescriptor"/>.
    /// </summary>
    public class PropertyDescriptorDataAccessor : PropertyDescriptorDataAccessorBase {
        private PropertyDescriptorChangeNotifier changeNotifier;
        private IPropertyDataAccessor parent;
        private PropertyDescriptor propertyDescriptor;
        private object target;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptorDataAccessor"/> class.
        /// </summary>
        /// <param name="target">The object that contains the property.</param>
        /// <param name="propertyDescriptor">The <see cref="PropertyDescriptor"/> that represents the property value.</param>
        public PropertyDescriptorDataAccessor(object target, PropertyDescriptor propertyDescriptor) : this(null, target, propertyDescriptor) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptorDataAccessor"/> class.
        /// </summary>
        /// <param name="parent">The parent accessor.</param>
        /// <param name="target">The object that contains the property.</param>
        /// <param name="propertyDescriptor">The <see cref="PropertyDescriptor"/> that represents the property value.</param>
        public PropertyDescriptorDataAccessor(IPropertyDataAccessor parent, object target, PropertyDescriptor propertyDescriptor) : base() {
            if (target == null) throw new ArgumentNullException("target");
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");

            this.parent = parent;
            this.target = target;
            this.propertyDescriptor = propertyDescriptor;

            this.changeNotifier = PropertyDescriptorChangeNotifier.Create(this, target, propertyDescriptor);
        }

        private void HandleValueChanged(object sender, EventArgs e) {
            this.OnIsModifiedChanged();
            this.OnValueChanged();
        }

        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">A value indicating whether to perform normal dispose operations.</param>
        protected override void Dispose(bool disposing) {
            if (this.changeNotifier != null) {
                this.changeNotifier.Dispose();
                this.changeNotifier = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the parent object.
        /// </summary>
        /// <value>
        /// The parent object.
        /// </value>
        public override IPropertyDataAccessor Parent { 
            get { return this.parent;  } 
        }

        /// <summary>
        /// Gets the <see cref="PropertyDescriptor"/> that represents the property.
        /// </summary>
        /// <value>
        /// The <see cref="PropertyDescriptor"/> that represents the property.
        /// </value>
        public override PropertyDescriptor PropertyDescriptor { 
            get { return this.propertyDescriptor;  } 
        }

        /// <summary>
        /// Gets the target object.
        /// </summary>
        /// <value>
        /// The target object.
        /// </value>
        public override object Target { 
            get { return this.target;  } 
        }

        /// <summary>
        /// Gets or sets the internal value of the property.
        /// </summary>
        /// <value>
        /// The internal value of the property.
        /// </value>
        protected override object ValueInternal {
            get {
                return this.PropertyDescriptor.GetValue(this.Target);
            }
            set {
                object newValue = value;

                TypeConverter typeConverter;
                if ((newValue != null) &&
                    ((typeConverter = this.PropertyDescriptor.Converter) != null) &&
                    (typeConverter.CanConvertFrom(this, newValue.GetType())))
                    newValue = typeConverter.ConvertFrom(this, null, newValue);

                this.PropertyDescriptor.SetValue(this.Target, newValue);
            }
        }

        private class PropertyDescriptorChangeNotifier {
            private WeakReference reference;
            private PropertyDescriptor propertyDescriptor;
            private object target;
            private EventHandler valueChangedHandler;
            private static object createSyncLock = new object();

            private PropertyDescriptorChangeNotifier(PropertyDescriptorDataAccessor targetPropertyDescriptorDataAccessor, object target, PropertyDescriptor propertyDescriptor) {
                this.reference = new WeakReference(targetPropertyDescriptorDataAccessor);
                this.target = target;
                this.propertyDescriptor = propertyDescriptor;

                this.valueChangedHandler = new EventHandler(this.OnValueChanged);
                propertyDescriptor.AddValueChanged(target, this.valueChangedHandler);
            }

            /// <summary>
            /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
            /// </summary>
            public void Dispose() {
                if (this.valueChangedHandler != null) {
                    lock (createSyncLock) {
                        this.propertyDescriptor.RemoveValueChanged(this.target, this.valueChangedHandler);
                    }
                    this.valueChangedHandler = null;
                }

                this.propertyDescriptor = null;
                this.target = null;
            }

            /// <summary>
            /// Creates a new instance of the <see cref="PropertyDescriptorChangeNotifier"/> class if one is needed.
            /// </summary>
            /// <param name="targetAccessor">The accessor that is manipulating the <see cref="PropertyDescriptor"/>.</param>
            /// <param name="target">The target object for which the <paramref name="targetAccessor"/> is manipulating its property.</param>
            /// <param name="propertyDescriptor">The <see cref="PropertyDescriptor"/> being manipulated by <paramref name="targetAccessor"/>.</param>
            public static PropertyDescriptorChangeNotifier Create(PropertyDescriptorDataAccessor targetAccessor, object target, PropertyDescriptor propertyDescriptor) {
                lock (createSyncLock) {
                    if ((targetAccessor != null) && 
                        (target != null) && 
                        (propertyDescriptor != null) &&
                        (propertyDescriptor.SupportsChangeEvents))
                        return new PropertyDescriptorChangeNotifier(targetAccessor, target, propertyDescriptor);
                    return null;
                }
            }

            [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "target")]
            private void OnValueChanged(object sender, EventArgs e) {
                PropertyDescriptorDataAccessor targetAccessor = this.reference.Target as PropertyDescriptorDataAccessor;
                if (targetAccessor == null) {
                    this.Dispose();
                    return;
                }
                targetAccessor.HandleValueChanged(sender, e);
            }
        }
    }
}
