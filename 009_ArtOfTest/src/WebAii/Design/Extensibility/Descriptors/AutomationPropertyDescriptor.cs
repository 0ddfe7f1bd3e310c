/*
 * Wraps an existing PropertyDescriptor so that a property can be shown with a different attribute
 * set and its own read-only flag. The name comes from the wrapped descriptor, but the attributes
 * come only from the constructor argument. Every value, type, reset and serialization call is
 * passed straight through to the wrapped descriptor.
 */
namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using ArtOfTest.Common.Design;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using System.Windows.Forms;


    /// <summary>
    /// Customized property descriptors with new behaviors and constructors.
    /// </summary>
    public class AutomationPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// This flag is reported by IsReadOnly in place of the wrapped descriptor's own flag.
        /// SetValue does not consult it, so it only changes what callers are told.
        /// </summary>
        private bool _isReadOnly;
        /// <summary>
        /// The wrapped descriptor does the actual get, set, reset and serialization work against
        /// the component. The constructor stores it without a null check, so every override needs
        /// it to be non-null.
        /// </summary>
        private PropertyDescriptor _ownerDescriptor;


        /// <summary>
        /// Create a new property descriptor from an existing one
        /// and add new attributes.
        /// </summary>
        public AutomationPropertyDescriptor(PropertyDescriptor descriptor, bool isReadOnly, Attribute[] attrs)
            : base(descriptor.Name, attrs)
        {
            _isReadOnly = isReadOnly;
            _ownerDescriptor = descriptor;
        }

        #region PropertyDescriptor overrides

        /// <summary>
        /// The reset checks go to the wrapped descriptor, so the attributes passed in here cannot
        /// change whether a value is resettable.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return _ownerDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return _ownerDescriptor.ComponentType; }
        }

        public override object GetValue(object component)
        {
            return _ownerDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _ownerDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            _ownerDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            _ownerDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return  _ownerDescriptor.ShouldSerializeValue(component);
        }

        #endregion
    }
}
