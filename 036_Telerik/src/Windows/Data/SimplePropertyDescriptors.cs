using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using Microsoft.CSharp.RuntimeBinder;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A read-only descriptor whose value is computed by a delegate; with no delegate it stands for
    /// the whole item ("." for strings and primitives).
    /// </summary>
    internal class SimplePropertyDescriptor : PropertyDescriptor
    {
        private readonly Type componentType;
        private readonly Type propertyType;
        private readonly Func<object, object> getter;

        public SimplePropertyDescriptor(Type componentType, string name, Type propertyType, Attribute[] attributes)
            : this(componentType, name, propertyType, attributes, null)
        {
        }

        public SimplePropertyDescriptor(Type componentType, string name, Type propertyType, Attribute[] attributes, Func<object, object> getter)
            : base(name, attributes)
        {
            this.componentType = componentType;
            this.propertyType = propertyType;
            this.getter = getter;
        }

        public override Type ComponentType { get { return this.componentType; } }
        public override bool IsReadOnly { get { return true; } }
        public override Type PropertyType { get { return this.propertyType; } }

        public override object GetValue(object component)
        {
            return this.getter != null ? this.getter(component) : component;
        }

        public override void SetValue(object component, object value)
        {
            throw new NotSupportedException();
        }

        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    }

    /// <summary>
    /// A member of a dynamic object, read and written through the C# runtime binder.
    /// </summary>
    public class DynamicPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type componentType;
        private readonly CallSite<Func<CallSite, object, object>> getSite;
        private readonly CallSite<Func<CallSite, object, object, object>> setSite;

        public DynamicPropertyDescriptor(string name, Type componentType)
            : base(name, null)
        {
            this.componentType = componentType;
            this.getSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(DynamicPropertyDescriptor), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            this.setSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, name, typeof(DynamicPropertyDescriptor), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
        }

        public override Type ComponentType { get { return this.componentType; } }
        public override bool IsReadOnly { get { return false; } }
        public override Type PropertyType { get { return typeof(object); } }

        public override object GetValue(object component)
        {
            return this.getSite.Target(this.getSite, component);
        }

        public override void SetValue(object component, object value)
        {
            this.setSite.Target(this.setSite, component, value);
            this.OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    }

    /// <summary>
    /// The rows of a table as a sequence, so that views over it can learn the table's columns even when empty.
    /// </summary>
    internal class EnumerableDataRowCollection : IEnumerable
    {
        public EnumerableDataRowCollection(DataTable dataTable)
        {
            this.DataTable = dataTable;
        }

        public DataTable DataTable { get; private set; }

        public IEnumerator GetEnumerator()
        {
            return this.DataTable.Rows.GetEnumerator();
        }
    }

    internal static class DataTableExtensions
    {
        /// <summary>
        /// One descriptor per column, reading the cell of a DataRow.
        /// </summary>
        internal static PropertyDescriptorCollection GetPropertyDescriptorCollection(this DataTable table)
        {
            return new PropertyDescriptorCollection(table.Columns.Cast<DataColumn>()
                .Select(c => (PropertyDescriptor)new SimplePropertyDescriptor(typeof(DataRow), c.ColumnName, c.DataType, null, row => ((DataRow)row)[c]))
                .ToArray());
        }
    }

    internal static class ListBindingHelper
    {
        /// <summary>
        /// One descriptor per attribute and per child element name of the node, reading their text.
        /// </summary>
        internal static PropertyDescriptorCollection GetXmlNodeProperties(XmlNode xmlNode)
        {
            var attributes = (xmlNode.Attributes != null ? xmlNode.Attributes.Cast<XmlAttribute>() : Enumerable.Empty<XmlAttribute>())
                .Select(a => a.Name).Distinct()
                .Select(n => (PropertyDescriptor)new SimplePropertyDescriptor(typeof(XmlNode), n, typeof(string), null, node => { var a = ((XmlNode)node).Attributes[n]; return a != null ? a.Value : null; }));
            var elements = xmlNode.ChildNodes.OfType<XmlElement>()
                .Select(e => e.Name).Distinct()
                .Select(n => (PropertyDescriptor)new SimplePropertyDescriptor(typeof(XmlNode), n, typeof(string), null, node => { var e = ((XmlNode)node)[n]; return e != null ? e.InnerText : null; }));
            return new PropertyDescriptorCollection(attributes.Concat(elements).ToArray());
        }
    }

    internal static class PropertyDescriptorExtensions
    {
        internal static ItemPropertyInfo ToItemProperty(this PropertyDescriptor descriptor)
        {
            return new ItemPropertyInfo(descriptor.Name, descriptor.PropertyType, descriptor);
        }
    }
}
