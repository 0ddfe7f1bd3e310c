using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;


namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Describes a specific document element style property.
    /// </summary>
    /// <typeparam name="TValue">The type of the style property.</typeparam>
    /// <typeparam name="TProperties">The type of the containing class.</typeparam>
    public class StylePropertyDefinition<TValue, TProperties> : IStylePropertyDefinition
        where TProperties : DocumentElementPropertiesBase
    {
        /// <summary>
        /// Both type fields are read once per closed generic type, so the getters below only return
        /// stored values and never reflect at call time.
        /// </summary>
        readonly Type propertyValueType = typeof(TValue);
        readonly Type propertyContainerType = typeof(TProperties);
        /// <summary>
        /// Taken from a shared generator in the constructor, so every definition gets its own
        /// index, whatever its type arguments.
        /// </summary>
        readonly int globalPropertyIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="StylePropertyDefinition&lt;TValue, TProperties&gt;"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyOptions">Defines additional options for the style property. For example: whether an inline style override shuold be created.</param>
        /// <param name="propertySelector">A selector delegate which is used to return the requested style property from a specified <see cref="DocumentElementPropertiesBase"/> object.</param>
        /// <param name="defaultValue">Specifies the default value of the style property.</param>
        public StylePropertyDefinition(string propertyName, StylePropertyOptions propertyOptions, Selector<TProperties, StyleProperty<TValue, TProperties>> propertySelector, TValue defaultValue)
            : this(propertyName, propertyOptions, defaultValue)
        {
            // The other overload is run first, so the index, name, options and default are already
            // set before the selector is stored.
            this.PropertySelector = propertySelector;
        }

        /// <summary>
        /// Initializes a new instance of the StylePropertyDefinition&lt;TValue, TProperties&gt; class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyOptions">Defines additional options for the style property. For example: whether an inline style override shuold be created.</param>
        /// <param name="defaultValue">Specifies the default value of the style property.</param>
        public StylePropertyDefinition(string propertyName, StylePropertyOptions propertyOptions, TValue defaultValue)
        {
            // Every construction consumes a new index, so building a definition twice for the same
            // property gives two distinct indexes.
            this.globalPropertyIndex = GlobalPropertyIndexGenerator.GetNext();
            this.PropertyName = propertyName;
            this.PropertyOptions = propertyOptions;
            this.DefaultValue = defaultValue;
        }

        /// <summary>
        /// Gets the unique identifier for this property. Used to put items in collection ordered by the index. (Used in ElementPropertiesCache class).
        /// </summary>
        public int GlobalPropertyIndex
        {
            get
            {
                return this.globalPropertyIndex;
            }
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string PropertyName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether an inline style override shuold be created.
        /// </summary>
        public StylePropertyOptions PropertyOptions { get; private set; }

        /// <summary>
        /// Gets the default value of the property.
        /// </summary>
        public TValue DefaultValue { get; private set; }

        /// <summary>
        /// Gets the type of the property value.
        /// </summary>
        public Type PropertyValueType
        {
            get
            {
                return this.propertyValueType;
            }
        }

        /// <summary>
        /// [Obsolete member. Use GetStyleProperty method instead.]
        /// Gets the selector which returns the specific property from its owner.
        /// </summary>
        [Obsolete("Use GetStyleProperty method of DocumentElementPropertiesBase class instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Selector<TProperties, StyleProperty<TValue, TProperties>> PropertySelector { get; private set; }

        /// <summary>
        /// Gets the type of the class which contains the property.
        /// </summary>
        public Type PropertyContainerType
        {
            get
            {
                return this.propertyContainerType;
            }
        }

        /// <summary>
        /// Clears the property value from the specified element style.
        /// </summary>
        /// <param name="element">The element.</param>
        public void ClearValue(DocumentElement element)
        {
            // The value is cleared on the element's own properties, not on a shared style, and
            // only for the style property this definition picks out.
            element.Properties.GetStyleProperty(this).ClearValue();
        }
    }
}
