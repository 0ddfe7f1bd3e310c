/*
 * Wraps an existing property descriptor so it keeps that descriptor's name but gets a
 * caller-supplied attribute set and its own read-only flag. Value reads, writes, resets, the
 * serialize check and the component and property types all pass straight through to the wrapped
 * descriptor.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using System;
using System.ComponentModel;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    public class AutomationPropertyDescriptor : PropertyDescriptor
    {
        private bool _isReadOnly;
        private PropertyDescriptor _ownerDescriptor;

        /// <summary>
        /// The base constructor gets only the name and attrs, so the wrapped descriptor's own
        /// attributes are present only if the caller includes them in attrs.
        /// </summary>
        public AutomationPropertyDescriptor(PropertyDescriptor descriptor, bool isReadOnly, Attribute[] attrs)
            : base(descriptor.Name, attrs)
        {
            _isReadOnly = isReadOnly;
            _ownerDescriptor = descriptor;
        }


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

        /// <summary>
        /// Comes from the constructor flag rather than the wrapped descriptor, so a writable
        /// property can be presented as read-only.
        /// </summary>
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
            return _ownerDescriptor.ShouldSerializeValue(component);
        }
    }
}
