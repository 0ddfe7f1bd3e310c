using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    /// <summary>
    /// The Web settings of a test list as the settings dialog's property grid edits them: each property of the
    /// wrapped WebSettings is shown and written through to it; a property whose setter threw is invalid until a
    /// later value is set, and IsValid tells whether none is.
    /// </summary>
    public class SettingsWrapper : ICustomTypeDescriptor, INotifyPropertyChanged
    {
        private readonly Settings.WebSettings _settings;
        private readonly HashSet<string> _invalid = new HashSet<string>();

        public SettingsWrapper(Settings.WebSettings settings)
        {
            _settings = settings;
        }

        public Settings.WebSettings Settings
        {
            get { return _settings; }
        }

        [Browsable(false)]
        public bool IsValid
        {
            get { return _invalid.Count == 0; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        private void SetValue(PropertyDescriptor inner, object value)
        {
            bool wasValid = IsValid;
            try
            {
                inner.SetValue(_settings, value);
                _invalid.Remove(inner.Name);
            }
            catch
            {
                _invalid.Add(inner.Name);
                throw;
            }
            finally
            {
                OnPropertyChanged(inner.Name);
                if (wasValid != IsValid)
                    OnPropertyChanged("IsValid");
            }
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var props = TypeDescriptor.GetProperties(_settings, attributes).Cast<PropertyDescriptor>()
                .Select(p => (PropertyDescriptor)new SettingPropertyDescriptor(this, p));
            return new PropertyDescriptorCollection(props.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(_settings); }
        public string GetClassName() { return TypeDescriptor.GetClassName(_settings); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(_settings); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(_settings); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(_settings, editorBaseType); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }

        /// <summary>
        /// A property of the wrapped settings, read from and written to them on the wrapper's behalf.
        /// </summary>
        private class SettingPropertyDescriptor : PropertyDescriptor
        {
            private readonly SettingsWrapper _owner;
            private readonly PropertyDescriptor _inner;

            public SettingPropertyDescriptor(SettingsWrapper owner, PropertyDescriptor inner)
                : base(inner)
            {
                _owner = owner;
                _inner = inner;
            }

            public override Type ComponentType { get { return typeof(SettingsWrapper); } }
            public override bool IsReadOnly { get { return _inner.IsReadOnly; } }
            public override Type PropertyType { get { return _inner.PropertyType; } }
            public override bool CanResetValue(object component) { return _inner.CanResetValue(_owner._settings); }
            public override object GetValue(object component) { return _inner.GetValue(_owner._settings); }
            public override void ResetValue(object component) { _inner.ResetValue(_owner._settings); }
            public override void SetValue(object component, object value) { _owner.SetValue(_inner, value); }
            public override bool ShouldSerializeValue(object component) { return _inner.ShouldSerializeValue(_owner._settings); }
        }
    }
}
