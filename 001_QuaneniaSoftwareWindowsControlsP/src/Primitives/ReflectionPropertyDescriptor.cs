using System;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;
using System.Security.Permissions;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
  internal class ReflectionPropertyDescriptor : PropertyDescriptor {

    private object ambientValue_value;

    private EventDescriptor changedEventDescriptorDirectValue;
    private EventDescriptor changedEventDescriptorNotifyValue;

    private Type componentType;
    private object defaultValue_value;
    private FlagManager flags = new FlagManager();
    private MethodInfo getInfo;

    private static readonly object noValue = new object();
    private static readonly Type[] noValueTypeArray = new Type[0];
  
    private PropertyInfo propertyInfo;

    private MethodInfo resetInfo;
    private static bool? security;

    private MethodInfo setInfo;
    private MethodInfo shouldSerializeInfo;

    public ReflectionPropertyDescriptor(Type componentType, PropertyInfo propertyInfo, Attribute[] attrs)
      : base(propertyInfo == null ? null : propertyInfo.Name, attrs) {

      if (componentType == null)
        throw new ArgumentNullException("componentType");
      if (propertyInfo == null)
        throw new ArgumentNullException("propertyInfo");

      this.componentType = componentType;
      this.propertyInfo = propertyInfo;

    }

    private object AmbientValue {
      get {
        if (!this.IsAmbientValueSet) {
          this.IsAmbientValueSet = true;
          AmbientValueAttribute attribute = this.Attributes[typeof(AmbientValueAttribute)] as AmbientValueAttribute;
          this.ambientValue_value = (attribute == null) ? noValue : attribute.Value;
        }
        return this.ambientValue_value;
      }
    }

    private EventDescriptor ChangedEventDescriptorDirect {
      get {
        if (this.ComponentType != null && !this.IsChangedEventDescriptorDirectSet) {
          this.IsChangedEventDescriptorDirectSet = true;
          this.changedEventDescriptorDirectValue = TypeDescriptor.GetEvents(this.ComponentType)[string.Format(CultureInfo.InvariantCulture, "{0}Changed", new object[] { this.Name })];
        }
        return this.changedEventDescriptorDirectValue;
      }
    }

    private EventDescriptor ChangedEventDescriptorNotify {
      get {
        if (typeof(INotifyPropertyChanged).IsAssignableFrom(this.ComponentType) && !this.IsChangedEventDescriptorNotifySet) {
          this.changedEventDescriptorNotifyValue = TypeDescriptor.GetEvents(typeof(INotifyPropertyChanged))["PropertyChanged"];
          this.IsChangedEventDescriptorNotifySet = true;
        }
        return this.changedEventDescriptorNotifyValue;
      }
    }

    private object DefaultValue {
      get {
        if (!this.IsDefaultValueSet) {
          this.IsDefaultValueSet = true;
          DefaultValueAttribute attribute = this.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
          this.defaultValue_value = (attribute == null) ? noValue : attribute.Value;
        }
        return this.defaultValue_value;
      }
    }

    internal static Attribute[] GetAttributeArrayFromMemberInfo(MemberInfo memberInfo) {
      object[] attributes = memberInfo.GetCustomAttributes(typeof(Attribute), false);
      Attribute[] attributeArray = new Attribute[attributes.Length];
      attributes.CopyTo(attributeArray, 0);
      return attributeArray;
    }

    private static bool HasMemberAccessPermission {
      get {
        if (security == null)
          try {
            new ReflectionPermission(ReflectionPermissionFlag.MemberAccess).Demand();
            security = true;
          }
          catch (SecurityException) {
            security = false;
          }

        return security.Value;
      }
    }
    private bool IsAmbientValueSet {
      get { return this.flags[Flags.AmbientValueSet]; }
      set { this.flags[Flags.AmbientValueSet] = value; }
    }
    private bool IsChangedEventDescriptorDirectSet {
      get { return this.flags[Flags.ChangedEventDescriptorDirectSet]; }
      set { this.flags[Flags.ChangedEventDescriptorDirectSet] = value; }
    }

    private bool IsChangedEventDescriptorNotifySet {
      get { return this.flags[Flags.ChangedEventDescriptorNotifySet]; }
      set { this.flags[Flags.ChangedEventDescriptorNotifySet] = value; }
    }
    private bool IsDefaultValueSet {
      get { return this.flags[Flags.DefaultValueSet]; }
      set { this.flags[Flags.DefaultValueSet] = value; }
    }
    private bool IsPropertyGetMethodInfoSet {
      get { return this.flags[Flags.PropertyGetMethodInfoSet]; }
      set { this.flags[Flags.PropertyGetMethodInfoSet] = value; }
    }
    private bool IsPropertyResetMethodInfoSet {
      get { return this.flags[Flags.PropertyResetMethodInfoSet]; }
      set { this.flags[Flags.PropertyResetMethodInfoSet] = value; }
    }
    private bool IsPropertySetMethodInfoSet {
      get { return this.flags[Flags.PropertySetMethodInfoSet]; }
      set { this.flags[Flags.PropertySetMethodInfoSet] = value; }
    }
    private bool IsPropertyShouldSerializeMethodInfoSet {
      get { return this.flags[Flags.PropertyShouldSerializeMethodInfoSet]; }
      set { this.flags[Flags.PropertyShouldSerializeMethodInfoSet] = value; }
    }

#if CODE_ANALYSIS
    [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String,System.Boolean,System.Globalization.CultureInfo)")]
#endif
    private void OnReflectionValueChanged(object sender, PropertyChangedEventArgs e) {
      if (string.Compare(e.PropertyName, this.Name, true, CultureInfo.InvariantCulture) == 0 || string.IsNullOrEmpty(e.PropertyName))
        this.OnValueChanged(sender, e);
    }

    private MethodInfo PropertyGetMethodInfo {
      get {
        if (!this.IsPropertyGetMethodInfoSet) {
          this.IsPropertyGetMethodInfoSet = true;
          this.getInfo = this.propertyInfo.GetGetMethod(HasMemberAccessPermission);
          if (this.getInfo == null)
            throw new InvalidOperationException("A public set method was not found for the specified property descriptor.");
        }
        return this.getInfo;
      }
    }

    private MethodInfo PropertyResetMethodInfo {
      get {
        if (!this.IsPropertyResetMethodInfoSet) {
          this.IsPropertyResetMethodInfoSet = true;
          this.resetInfo = MemberDescriptor.FindMethod(this.componentType, "Reset" + this.Name, noValueTypeArray, typeof(void), !HasMemberAccessPermission);
        }
        return this.resetInfo;
      }
    }

    private MethodInfo PropertySetMethodInfo {
      get {
        if (!this.IsPropertySetMethodInfoSet) {
          this.IsPropertySetMethodInfoSet = true;
          this.setInfo = this.propertyInfo.GetSetMethod(HasMemberAccessPermission);
        }
        return this.setInfo;
      }
    }

    private MethodInfo PropertyShouldSerializeMethodInfo {
      get {
        if (!this.IsPropertyShouldSerializeMethodInfoSet) {
          this.IsPropertyShouldSerializeMethodInfoSet = true;
          this.shouldSerializeInfo = MemberDescriptor.FindMethod(this.componentType, "ShouldSerialize" + this.Name, noValueTypeArray, typeof(bool), !HasMemberAccessPermission);
        }
        return this.shouldSerializeInfo;
      }
    }
    public override void AddValueChanged(object component, EventHandler handler) {
      if (component == null)
        throw new ArgumentNullException("component");
      if (handler == null)
        throw new ArgumentNullException("handler");

      EventDescriptor descriptor;
      if (((descriptor = this.ChangedEventDescriptorDirect) != null) && descriptor.EventType.IsInstanceOfType(handler))
        descriptor.AddEventHandler(component, handler);
      else {
        if (this.GetValueChangedHandler(component) == null) {
          if ((descriptor = this.ChangedEventDescriptorNotify) != null)
            descriptor.AddEventHandler(component, new PropertyChangedEventHandler(OnReflectionValueChanged));
        }
        base.AddValueChanged(component, handler);
      }
    }

#if CODE_ANALYSIS
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
#endif
    public override bool CanResetValue(object component) {
      if (this.IsReadOnly)
        return false;
      else if (this.DefaultValue != noValue) {
        return !object.Equals(this.GetValue(component), this.DefaultValue);
      }
      else if (this.PropertyResetMethodInfo != null) {
        if (this.PropertyShouldSerializeMethodInfo != null) {
          component = this.GetInvocationTarget(this.componentType, component);
          try {
            return (bool)this.PropertyShouldSerializeMethodInfo.Invoke(component, null);
          }
          catch {
            return true;
          }
        }
        return true;
      }
      else if (this.AmbientValue != noValue) {
        return this.ShouldSerializeValue(component);
      }

      else
        return false;
    }

    public override Type ComponentType => this.componentType;

    protected override void FillAttributes(IList attributes) {
      // Include all attributes
      foreach (Attribute attribute in TypeDescriptor.GetAttributes(this.PropertyType))
        attributes.Add(attribute);

      Type type = this.componentType;
      while (type != null && type != typeof(object)) {
        PropertyInfo pi = type.GetProperty(
          this.Name,
          BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
          null,
          this.PropertyType,
          noValueTypeArray,
          new ParameterModifier[0]);

        if (pi != null) {
          Attribute[] attrs = GetAttributeArrayFromMemberInfo(pi);
          if (attrs != null) {
            foreach (Attribute attribute in attrs)
              attributes.Add(attribute);
          }
        }

        type = type.BaseType;
      }

      base.FillAttributes(attributes);

      if (this.PropertySetMethodInfo == null)
        attributes.Add(ReadOnlyAttribute.Yes);
    }

    public override object GetValue(object component) {
      if (component == null)
        return null;

      try {
        return this.PropertyGetMethodInfo.Invoke(this.GetInvocationTarget(this.componentType, component), null);
      }
      catch (Exception exception) {
        if (((exception is TargetInvocationException) && (exception.InnerException != null)))
          throw exception.InnerException;

        throw;
      }
    }

    public override bool IsReadOnly {
      get {
        if (this.PropertySetMethodInfo == null)
          return true;

        ReadOnlyAttribute attr = this.Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
        return attr.IsReadOnly;
      }
    }

    protected override void OnValueChanged(object component, EventArgs e) {
      if (this.ChangedEventDescriptorDirect == null)
        base.OnValueChanged(component, e);
    }

    public override void RemoveValueChanged(object component, EventHandler handler) {
      if (component == null)
        throw new ArgumentNullException("component");
      if (handler == null)
        throw new ArgumentNullException("handler");

      EventDescriptor descriptor;
      if (((descriptor = this.ChangedEventDescriptorDirect) != null) && descriptor.EventType.IsInstanceOfType(handler))
        descriptor.RemoveEventHandler(component, handler);
      else {
        base.RemoveValueChanged(component, handler);
        if (this.GetValueChangedHandler(component) == null) {
          if ((descriptor = this.ChangedEventDescriptorNotify) != null)
            descriptor.RemoveEventHandler(component, new PropertyChangedEventHandler(this.OnReflectionValueChanged));
        }
      }
    }

    public override Type PropertyType => this.propertyInfo.PropertyType;

    public override void ResetValue(object component) {
      component = this.GetInvocationTarget(this.componentType, component);
      if (this.DefaultValue != noValue)
        this.SetValue(component, this.DefaultValue);
      else
        if (this.AmbientValue != noValue)
        this.SetValue(component, this.AmbientValue);
      else if (this.PropertyResetMethodInfo != null)
        this.PropertyResetMethodInfo.Invoke(component, null);
    }

    public override void SetValue(object component, object value) {
      if (component != null) {
        if (this.IsReadOnly)
          return;

        try {
          component = this.GetInvocationTarget(this.componentType, component);
          this.PropertySetMethodInfo.Invoke(component, new object[] { value });
          this.OnValueChanged(component, EventArgs.Empty);
        }
        catch (Exception exception) {
          if ((exception is TargetInvocationException && exception.InnerException != null))
            throw exception.InnerException;

          throw;
        }
      }
    }

#if CODE_ANALYSIS
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
#endif
    public override bool ShouldSerializeValue(object component) {
      component = this.GetInvocationTarget(this.componentType, component);

      if (this.IsReadOnly) {
        if (this.PropertyShouldSerializeMethodInfo != null) {
          try {
            return (bool)this.PropertyShouldSerializeMethodInfo.Invoke(component, null);
          }
          catch {
            return false;
          }
        }

        return this.Attributes.Contains(DesignerSerializationVisibilityAttribute.Content);
      }

      if (this.DefaultValue != noValue)
        return !object.Equals(this.DefaultValue, this.GetValue(component));

      if (this.PropertyShouldSerializeMethodInfo != null) {
        try {
          return (bool)this.PropertyShouldSerializeMethodInfo.Invoke(component, null);
        }
        catch {
          return false;
        }
      }

      return true;
    }

    public override bool SupportsChangeEvents {
      get {
        if (ChangedEventDescriptorDirect != null || null != ChangedEventDescriptorNotify)
          return true;

        else
          return false;
      }
    }

    #region Flags
    private class FlagManager {
      internal bool this [Flags flag] {
        get {
          return (this.flags & flag) == flag;
        }
        set {
          if (value)
            this.flags |= flag;
          else
            this.flags &= ~(flag);
        }
      }
      private Flags flags;
    }

    [System.Flags]
    private enum Flags {
      AmbientValueSet = 0x01,
      ChangedEventDescriptorDirectSet = 0x02,
      ChangedEventDescriptorNotifySet = 0x04,
      DefaultValueSet = 0x08,
      PropertyGetMethodInfoSet = 0x10,
      PropertyResetMethodInfoSet = 0x20,
      PropertySetMethodInfoSet = 0x40,
      PropertyShouldSerializeMethodInfoSet = 0x80
    }
    #endregion
  }
}
