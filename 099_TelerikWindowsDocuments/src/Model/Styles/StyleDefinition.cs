using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// A named set of span, paragraph, table, table row and table cell properties that elements
    /// refer to by name. A style takes the values it does not set from the style it is based on;
    /// a table style may hold conditional styles for parts of a table (first row, banded rows...).
    /// </summary>
    public class StyleDefinition
    {
        private readonly SpanProperties spanProperties;
        private readonly ParagraphProperties paragraphProperties;
        private readonly TableProperties tableProperties;
        private readonly TableRowProperties tableRowProperties;
        private readonly TableCellProperties tableCellProperties;
        private readonly ConditionalTableStylesCollection conditionalTableStylesCollection;
        private readonly List<IElementWithStyle> referencedElements = new List<IElementWithStyle>();
        private string name;
        private string basedOnName;
        private StyleDefinition basedOn;
        private string linkedStyleName;
        private StyleDefinition linkedStyle;

        public StyleDefinition()
            : this(StyleType.Paragraph)
        {
        }

        public StyleDefinition(StyleType type)
        {
            this.Type = type;
            this.IsCustom = true;
            this.IsPrimary = true;
            this.spanProperties = new SpanProperties(this);
            this.paragraphProperties = new ParagraphProperties(this);
            this.tableProperties = new TableProperties(this);
            this.tableRowProperties = new TableRowProperties(this);
            this.tableCellProperties = new TableCellProperties(this);
            this.conditionalTableStylesCollection = new ConditionalTableStylesCollection(this);
            this.ConditionalTableStylesList = new List<ConditionalTableStyleInfo>();
        }

        public StyleDefinition(string name, StyleType type)
            : this(type)
        {
            this.Name = name;
        }

        /// <summary>
        /// Makes a copy of <paramref name="other"/>: its names, flags and local values. The copy
        /// belongs to no document.
        /// </summary>
        public StyleDefinition(StyleDefinition other)
            : this(other.Type)
        {
            this.Name = other.Name;
            this.DisplayName = other.DisplayName;
            this.basedOnName = other.BasedOnName;
            this.linkedStyleName = other.LinkedStyleName;
            this.NextStyleName = other.NextStyleName;
            this.IsCustom = other.IsCustom;
            this.IsPrimary = other.IsPrimary;
            this.IsDefault = other.IsDefault;
            this.UIPriority = other.UIPriority;
            this.CurrentStyleName = other.CurrentStyleName;
            this.CopyPropertiesFrom(other);
            foreach (ConditionalTableStyleTypes key in other.ConditionalTableStylesCollection.Keys.ToList())
            {
                this.ConditionalTableStylesCollection.Add(key, new StyleDefinition(other.ConditionalTableStylesCollection[key]));
            }
        }

        /// <summary>
        /// Makes a style of the kind that fits <paramref name="element"/>: a character style for
        /// an inline, a table style for a table, a paragraph style otherwise.
        /// </summary>
        public StyleDefinition(DocumentElement element)
            : this(element is Inline ? StyleType.Character : (element is Table ? StyleType.Table : StyleType.Paragraph))
        {
        }

        /// <summary>
        /// Occurs when the effective value of a property of the style changes.
        /// </summary>
        public event StylePropertyChangeEventHandler StylePropertyChanged;

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                if (this.name == value)
                {
                    return;
                }

                this.name = value;
                foreach (IElementWithStyle element in this.referencedElements.ToArray())
                {
                    element.StyleNameChanged();
                }
            }
        }

        public string DisplayName { get; set; }

        public StyleType Type { get; set; }

        /// <summary>
        /// Removes every property value the style sets itself.
        /// </summary>
        public void Clear()
        {
            foreach (DocumentElementPropertiesBase properties in this.AllProperties)
            {
                properties.ClearProperties();
            }
        }

        /// <summary>
        /// Gets or sets the name of the style this one is based on.
        /// </summary>
        public string BasedOnName
        {
            get
            {
                return this.basedOn != null ? this.basedOn.Name : this.basedOnName;
            }

            set
            {
                this.basedOnName = value;
                this.basedOn = null;
            }
        }

        /// <summary>
        /// Gets or sets the style this one is based on; named styles are looked up in the
        /// document's style repository.
        /// </summary>
        public StyleDefinition BasedOn
        {
            get
            {
                if (this.basedOn != null)
                {
                    return this.basedOn;
                }

                return this.FindInDocument(this.basedOnName);
            }

            set
            {
                this.basedOn = value;
                this.basedOnName = value != null ? value.Name : null;
            }
        }

        public string LinkedStyleName
        {
            get
            {
                return this.linkedStyle != null ? this.linkedStyle.Name : this.linkedStyleName;
            }

            set
            {
                this.linkedStyleName = value;
                this.linkedStyle = null;
            }
        }

        /// <summary>
        /// Gets or sets the style linked with this one: the character style of a paragraph style
        /// or the paragraph style of a character style.
        /// </summary>
        public StyleDefinition LinkedStyle
        {
            get
            {
                if (this.linkedStyle != null)
                {
                    return this.linkedStyle;
                }

                return this.FindInDocument(this.linkedStyleName);
            }

            set
            {
                this.linkedStyle = value;
                this.linkedStyleName = value != null ? value.Name : null;
            }
        }

        public string NextStyleName { get; set; }

        public bool IsCustom { get; set; }

        public bool IsPrimary { get; set; }

        /// <summary>
        /// Gets or sets whether this is the default style of its type, the one elements without a
        /// style name use.
        /// </summary>
        public bool IsDefault { get; set; }

        public int UIPriority { get; set; }

        /// <summary>
        /// Gets whether the style is written out with the document: a custom style always, a built-in one when an
        /// element uses it.
        /// </summary>
        public bool ShouldSerialize
        {
            get
            {
                return this.IsCustom || this.referencedElements.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the style name carried with the values when the style was taken out of an
        /// element's properties.
        /// </summary>
        public string CurrentStyleName { get; set; }

        /// <summary>
        /// Gets the document whose style repository holds the style.
        /// </summary>
        public RadDocument Document { get; internal set; }

        /// <summary>
        /// Gets the table style that holds this one as a conditional style.
        /// </summary>
        public StyleDefinition OwnerStyle { get; internal set; }

        public SpanProperties SpanProperties
        {
            get
            {
                return this.spanProperties;
            }
        }

        public ParagraphProperties ParagraphProperties
        {
            get
            {
                return this.paragraphProperties;
            }
        }

        public TableProperties TableProperties
        {
            get
            {
                return this.tableProperties;
            }
        }

        public TableRowProperties TableRowProperties
        {
            get
            {
                return this.tableRowProperties;
            }
        }

        public TableCellProperties TableCellProperties
        {
            get
            {
                return this.tableCellProperties;
            }
        }

        public ConditionalTableStylesCollection ConditionalTableStylesCollection
        {
            get
            {
                return this.conditionalTableStylesCollection;
            }
        }

        /// <summary>
        /// Gets the conditional styles as a list, the form serializers read and write.
        /// </summary>
        public List<ConditionalTableStyleInfo> ConditionalTableStylesList { get; private set; }

        /// <summary>
        /// Gets the properties of the elements that use the style.
        /// </summary>
        internal List<IElementWithStyle> ReferencedElements
        {
            get
            {
                return this.referencedElements;
            }
        }

        /// <summary>
        /// The value the style gives <paramref name="propertyDefinition"/>: its own local value,
        /// else the value of the style it is based on; null when no style in the chain sets it.
        /// </summary>
        public object GetPropertyValue(IStylePropertyDefinition propertyDefinition, DocumentElement initialValueEvaluationCaller)
        {
            HashSet<StyleDefinition> visited = new HashSet<StyleDefinition>();
            for (StyleDefinition style = this; style != null && visited.Add(style); style = style.BasedOn)
            {
                DocumentElementPropertiesBase properties = style.GetProperties(propertyDefinition.PropertyContainerType);
                StylePropertyBase property = properties != null ? properties.GetStyleProperty(propertyDefinition) : null;
                if (property != null && property.HasLocalValue())
                {
                    return property.GetValueAsObject(initialValueEvaluationCaller);
                }
            }

            return null;
        }

        public object GetPropertyValue(IStylePropertyDefinition propertyDefinition)
        {
            return this.GetPropertyValue(propertyDefinition, null);
        }

        /// <summary>
        /// Sets the local value of <paramref name="propertyDefinition"/> in the style; null clears it.
        /// </summary>
        public void SetPropertyValue(IStylePropertyDefinition propertyDefinition, object value)
        {
            DocumentElementPropertiesBase properties = this.GetProperties(propertyDefinition.PropertyContainerType);
            if (properties == null)
            {
                throw new InvalidOperationException("A style holds no properties of type " + propertyDefinition.PropertyContainerType.Name);
            }

            properties.SetPropertyValue(propertyDefinition, value);
        }

        /// <summary>
        /// Copies the local values of every kind of properties of <paramref name="other"/>.
        /// </summary>
        public void CopyPropertiesFrom(StyleDefinition other)
        {
            this.spanProperties.CopyPropertiesFrom(other.spanProperties);
            this.paragraphProperties.CopyPropertiesFrom(other.paragraphProperties);
            this.paragraphProperties.CopyParagraphSymbolProperties(other.paragraphProperties.ParagraphSymbolProperties);
            this.tableProperties.CopyPropertiesFrom(other.tableProperties);
            this.tableRowProperties.CopyPropertiesFrom(other.tableRowProperties);
            this.tableCellProperties.CopyPropertiesFrom(other.tableCellProperties);
        }

        public bool HasLinkedStyleOfType(StyleType type)
        {
            StyleDefinition linked = this.LinkedStyle;
            return linked != null && linked.Type == type;
        }

        /// <summary>
        /// Checks every property of <paramref name="properties"/> again, so that values taken
        /// from a new owner or base style are reported as changed.
        /// </summary>
        internal void InvalidateLocalProperty(DocumentElementPropertiesBase properties)
        {
            properties.StyleChangingCallback();
            properties.StyleChangedCallback();
        }

        /// <summary>
        /// Takes the conditional table styles of another style (copies of them); those it has and the other does
        /// not go.
        /// </summary>
        internal void CopyConditionalTableStyles(StyleDefinition other)
        {
            if (other == null || other == this)
            {
                return;
            }

            foreach (ConditionalTableStyleTypes key in this.ConditionalTableStylesCollection.Keys.ToList())
            {
                if (!other.ConditionalTableStylesCollection.ContainsKey(key))
                {
                    this.ConditionalTableStylesCollection.Remove(key);
                }
            }

            foreach (ConditionalTableStyleTypes key in other.ConditionalTableStylesCollection.Keys.ToList())
            {
                if (this.ConditionalTableStylesCollection.ContainsKey(key))
                {
                    this.ConditionalTableStylesCollection.Remove(key);
                }

                this.ConditionalTableStylesCollection.Add(key, new StyleDefinition(other.ConditionalTableStylesCollection[key]));
            }
        }

        internal void InvalidateLocalPropertiesInConditionalTableStyles()
        {
            foreach (StyleDefinition style in this.conditionalTableStylesCollection)
            {
                foreach (DocumentElementPropertiesBase properties in style.AllProperties)
                {
                    style.InvalidateLocalProperty(properties);
                }
            }
        }

        /// <summary>
        /// Reports a changed value to the listeners of the style and to the elements that use it; a table style passes
        /// on the changes of its conditional styles with their kind.
        /// </summary>
        internal void OnPropertyValueChanged(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue, ConditionalTableStyleTypes? conditionalTableStyleType = null)
        {
            StylePropertyChangeEventArgs args = new StylePropertyChangeEventArgs(propertyDefinition, oldValue, newValue, conditionalTableStyleType);
            if (this.StylePropertyChanged != null)
            {
                this.StylePropertyChanged(this, args);
            }

            foreach (IElementWithStyle element in this.referencedElements.ToArray())
            {
                element.StylePropertyChanged(this, args);
            }
        }

        /// <summary>
        /// The properties whose values the two styles give differently, with the value of
        /// <paramref name="oldStyle"/> as old and that of <paramref name="newStyle"/> as new; a
        /// missing style gives no values.
        /// </summary>
        public static IEnumerable<StylePropertyChangeEventArgs> GetDifference(StyleDefinition oldStyle, StyleDefinition newStyle)
        {
            if (oldStyle == newStyle)
            {
                yield break;
            }

            StyleDefinition anyStyle = newStyle ?? oldStyle;
            foreach (DocumentElementPropertiesBase properties in anyStyle.AllProperties)
            {
                foreach (StylePropertyBase property in properties.StyleProperties)
                {
                    IStylePropertyDefinition definition = property.PropertyDefinition;
                    object oldValue = oldStyle != null ? oldStyle.GetPropertyValue(definition, null) : null;
                    object newValue = newStyle != null ? newStyle.GetPropertyValue(definition, null) : null;
                    if (!object.Equals(oldValue, newValue))
                    {
                        yield return new StylePropertyChangeEventArgs(definition, oldValue, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the type of style that properties of this kind take: character styles for spans,
        /// paragraph styles for paragraphs, table styles for tables; null for the rest.
        /// </summary>
        internal static StyleType? GetStyleTypeForElement(DocumentElementPropertiesBase properties)
        {
            if (properties is SpanProperties)
            {
                return StyleType.Character;
            }

            if (properties is ParagraphProperties)
            {
                return StyleType.Paragraph;
            }

            if (properties is TableProperties)
            {
                return StyleType.Table;
            }

            return null;
        }

        public override string ToString()
        {
            return this.Name ?? base.ToString();
        }

        private IEnumerable<DocumentElementPropertiesBase> AllProperties
        {
            get
            {
                yield return this.spanProperties;
                yield return this.paragraphProperties;
                yield return this.tableProperties;
                yield return this.tableRowProperties;
                yield return this.tableCellProperties;
            }
        }

        private DocumentElementPropertiesBase GetProperties(Type propertyContainerType)
        {
            foreach (DocumentElementPropertiesBase properties in this.AllProperties)
            {
                if (propertyContainerType.IsInstanceOfType(properties))
                {
                    return properties;
                }
            }

            return null;
        }

        private StyleDefinition FindInDocument(string styleName)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                return null;
            }

            RadDocument document = this.Document ?? (this.OwnerStyle != null ? this.OwnerStyle.Document : null);
            return document != null ? document.StyleRepository.GetValueOrNull(styleName, true) : null;
        }
    }
}
