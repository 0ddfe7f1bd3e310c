using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
    /// <summary>
    /// Represents a base class for all object property data accessors.
    /// </summary>
    public abstract class PropertyDataAccessorBase : DataAccessorBase, IPropertyDataAccessor
    {
        #region Public Properties and Methods

        /// <summary>
        /// Gets a value indicating whether the <see cref="PropertyDataAccessorBase.Value"/> can be reset.
        /// </summary>
        /// <value><c>true</c> if the value can be reset; otherwise, <c>false</c>.</value>
        public abstract bool CanReset { get; }

        /// <summary>
        /// Gets the category for the property.
        /// </summary>
        /// <value>The category for the property.</value>
        public abstract string Category { get; }

        /// <summary>
        /// Gets the <see cref="TypeConverter"/> for the accessor.
        /// </summary>
        /// <value>The <see cref="TypeConverter"/> for the accessor.</value>
        public abstract TypeConverter Converter { get; }

        /// <summary>
        /// Gets a value indicating whether the data accessor is limited to the standard values available.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the data editor is limited to the standard values available; otherwise, <c>false</c>.
        /// </value>
        public abstract bool IsLimitedToStandardValues { get; }

        /// <summary>
        /// Gets a value indicating whether the accessor can be merged with like accessors when multiple targets are selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the accessor can be merged with like accessors; otherwise, <c>false</c>.
        /// </value>
        public abstract bool IsMergable { get; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PropertyDataAccessorBase.Value"/> of the accessor has been modified from its default value.
        /// </summary>
        /// <value><c>true</c> if the value has been modified; otherwise, <c>false</c>.</value>
        public abstract bool IsModified { get; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PropertyDataAccessorBase.Value"/> of the accessor can be modified.
        /// </summary>
        /// <value><c>true</c> if the value is not read-only; otherwise, <c>false</c>.</value>
        public abstract bool IsReadOnly { get; }

        /// <summary>
        /// Gets a <see cref="DataTemplate"/> that allows the display or editing of the accessor's identifier within a property grid.
        /// </summary>
        /// <value>The preferred template to be used for the accessor's identifier; otherwise, <c>null</c> to indicate no custom template should be used for the accessor.</value>
        /// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
        public abstract DataTemplate NameTemplate { get; }

        /// <summary>
        /// Gets a key used to retrieve the <see cref="DataTemplate"/> from a supported collection that allows the display or editing of the accessor's identifier within a property grid.
        /// </summary>
        /// <value>The key of the preferred template to be used for the accessor's identifier; otherwise, <c>null</c> to indicate no custom template should be used for the accessor.</value>
        /// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
        public abstract object NameTemplateKey { get; }

        /// <summary>
        /// Gets a <see cref="DataTemplateSelector"/> that returns the <see cref="DataTemplate"/> that allows the display or editing of the accessor's identifier within a property grid.
        /// </summary>
        /// <value>The <see cref="DataTemplateSelector"/> to be used to select the <see cref="DataTemplate"/> for the accessor's identifier; otherwise, <c>null</c> to indicate no custom template selector should be used for the accessor.</value>
        /// <remarks>Creation and modification of data bindings is supported within each template.</remarks>
        public abstract DataTemplateSelector NameTemplateSelector { get; }

        /// <summary>
        /// Gets the value of the <see cref="IPropertyDataAccessor.Parent"/> property.
        /// </summary>
        /// <value>The parent to this data accessor.</value>
        public abstract IPropertyDataAccessor Parent { get; }

        /// <summary>
        /// Notifies the <see cref="DataAccessorBase"/> that its underlying data should be refreshed.
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// Resets the <see cref="PropertyDataAccessorBase.Value"/> to its default value.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Gets the standard values that the data accessor supports.
        /// </summary>
        /// <value>An <see cref="IEnumerable"/> containing the standard values supported or <c>null</c>.</value>
        public abstract IEnumerable StandardValues { get; }

        /// <summary>
        /// Gets the standard values, as strings, that the data accessor supports.
        /// </summary>
        /// <value>A collection of strings containing the standard values, as strings, supported or <c>null</c>.</value>
        public abstract System.Collections.Generic.IEnumerable<string> StandardValuesAsStrings { get; }

        /// <summary>
        /// Gets the target object that the accessor is bound to.
        /// </summary>
        /// <value>The target object that the accessor is bound to.</value>
        public abstract object Target { get; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>The value of the property.</value>
        public abstract object Value { get; set; }

        /// <summary>
        /// Gets or sets a string representation of the value.
        /// </summary>
        /// <value>A string containing the value, or the selected objects, that is being edited.</value>
        public abstract string ValueAsString { get; set; }

        /// <summary>
        /// Gets a string that describes the value of the property.
        /// </summary>
        /// <value>A string that describes the value of the property.</value>
        public abstract string ValueName { get; }

        /// <summary>
        /// Gets the values of the property.
        /// </summary>
        /// <value>The target's property values.</value>
        public abstract object[] Values { get; }

        /// <summary>
        /// Gets a <see cref="DataTemplate"/> that allows the display or editing of the accessor's value within a property grid.
        /// </summary>
        /// <value>The preferred template to be used for the accessor's value; otherwise, <c>null</c> to indicate no custom template should be used for the accessor.</value>
        /// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
        public abstract DataTemplate ValueTemplate { get; }

        /// <summary>
        /// Gets a key used to retrieve the <see cref="DataTemplate"/> from a supported collection that allows the display or editing of the accessor's value within a property grid.
        /// </summary>
        /// <value>The key of the preferred template to be used for the accessor's value; otherwise, <c>null</c> to indicate no custom template should be used for the accessor.</value>
        /// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
        public abstract object ValueTemplateKey { get; }

        /// <summary>
        /// Gets a <see cref="DataTemplateSelector"/> that returns the <see cref="DataTemplate"/> that allows the display or editing of the accessor's value within a property grid.
        /// </summary>
        /// <value>The <see cref="DataTemplateSelector"/> to be used to select the <see cref="DataTemplate"/> for the accessor's value; otherwise, <c>null</c> to indicate no custom template selector should be used for the accessor.</value>
        /// <remarks>Creation and modification of data bindings is supported within this template.</remarks>
        public abstract DataTemplateSelector ValueTemplateSelector { get; }

        /// <summary>
        /// Gets type of the property.
        /// </summary>
        /// <value>A running type of the property.</value>
        public abstract Type ValueType { get; }

        #endregion
    }
}
