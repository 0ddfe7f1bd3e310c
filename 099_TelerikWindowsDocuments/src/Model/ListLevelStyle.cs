using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Styles;
using System.Windows.Media;
using T = Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model;
using System.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Defines the style of a list item for a level.
    /// </summary>
    public class ListLevelStyle : INotifyPropertyChanged
    {
        /// <summary>
        /// Each public setter below raises the change notifications only when the value actually
        /// differs, so assigning the same value again is silent.
        /// </summary>
        private ListNumberingFormat numberingFormat;
        private string levelText;
        private int startingIndex;
        private string styleName;
        private double indent;
        private double hangingIndent;

        /// <summary>
        /// Gets or sets the format of the numbering for this list level.
        /// </summary>
        [XamlSerializable]
        public ListNumberingFormat NumberingFormat
        {
            get
            {
                return this.numberingFormat;
            }
            set
            {
                if (this.numberingFormat != value)
                {
                    object oldValue = this.numberingFormat;
                    this.numberingFormat = value;
                    this.OnPropertyValueChanged("NumberingFormat", oldValue, this.numberingFormat);
                }
            }
        }

        /// <summary>
        /// Gets or sets the format of the text for the list level.
        /// </summary>
        [XamlSerializable]
        public string LevelText
        {
            get
            {
                return this.levelText;
            }
            set
            {
                if (this.levelText != value)
                {
                    object oldValue = this.levelText;
                    this.levelText = value;
                    this.OnPropertyValueChanged("LevelText", oldValue, this.levelText);
                }
            }
        }

        /// <summary>
        /// Starts at 1 independently of StartingIndex, and setting it raises no change
        /// notification.
        /// </summary>
        private int startingIndexInternal = 1;
        internal int StartingIndexInternal
        {
            get
            {
                return this.startingIndexInternal;
            }
            set
            {
                this.startingIndexInternal = value;
            }
        }

        /// <summary>
        /// Gets or sets the starting index of the list for this level.
        /// </summary>
        [XamlSerializable]
        public int StartingIndex
        {
            get
            {
                return this.startingIndex;
            }
            set
            {
                if (this.startingIndex != value)
                {
                    object oldValue = this.startingIndex;
                    this.startingIndex = value;
                    this.OnPropertyValueChanged("StartingIndex", oldValue, this.startingIndex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the style.
        /// </summary>
        [XamlSerializable]
        public string StyleName
        {
            get
            {
                return this.styleName;
            }
            set
            {
                if (this.styleName != value)
                {
                    object oldValue = this.styleName;
                    this.styleName = value;
                    this.OnPropertyValueChanged("StyleName", oldValue, this.styleName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the font family of the list.
        /// </summary>
        public FontFamily FontFamily
        {
            // Font, weight and color live in SpanProperties, so their changes reach listeners
            // through StylePropertyChanged as "SpanProperties", not under their own names.
            get
            {
                return this.SpanProperties.FontFamily;
            }
            set
            {
                this.SpanProperties.FontFamily = value;
            }
        }

        /// <summary>
        /// Gets or sets the font weight of the list.
        /// </summary>
        public FontWeight FontWeight
        {
            get
            {
                return this.SpanProperties.FontWeight;
            }
            set
            {
                this.SpanProperties.FontWeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the fore color of the list.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this.SpanProperties.ForeColor;
            }
            set
            {
                this.SpanProperties.ForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the indent of the list level.
        /// </summary>
        [XamlSerializable]
        public double Indent
        {
            get
            {
                return this.indent;
            }
            set
            {
                if (this.indent != value)
                {
                    object oldValue = this.indent;
                    this.indent = value;
                    this.OnPropertyValueChanged("Indent", oldValue, this.indent);
                }
            }
        }

        /// <summary>
        /// Gets or sets the additional indent of the first line of the list level.
        /// </summary>
        [XamlSerializable]
        public double HangingIndent
        {
            get
            {
                return this.hangingIndent;
            }
            set
            {
                if (this.hangingIndent != value)
                {
                    object oldValue = this.hangingIndent;
                    this.hangingIndent = value;
                    this.OnPropertyValueChanged("HangingIndent", oldValue, this.hangingIndent);
                }
            }
        }

        private Span spanPropertiesOwner;
        /// <summary>
        /// Created lazily, once per instance. Its change event is hooked here, which is how span
        /// property edits turn into list level notifications.
        /// </summary>
        Span SpanPropertiesOwner
        {
            get
            {
                if (spanPropertiesOwner == null)
                {
                    spanPropertiesOwner = new Span();
                    spanPropertiesOwner.PropertyValueChanged += new StylePropertyChangeEventHandler(StylePropertyChanged);
                }
                return spanPropertiesOwner;
            }
        }

        private SpanProperties spanProperties;

        /// <summary>
        /// Gets or sets the span properties of the list level.
        /// </summary>
        public SpanProperties SpanProperties
        {
            get
            {
                // Assigning through the setter instead of the field makes sure the new properties
                // get an owner document element.
                if (spanProperties == null)
                {
                    this.SpanProperties = new SpanProperties(this.SpanPropertiesOwner);
                }
                return this.spanProperties;
            }
            set
            {
                this.spanProperties = value;

                // Properties that already have an owner keep it and are not rewired to this
                // level's span, so their changes may not be reported by this level.
                if (this.spanProperties.OwnerDocumentElement == null)
                {
                    this.spanProperties.SetDocumentElementOwner(this.SpanPropertiesOwner);
                }
            }
        }

        /// <summary>
        /// Gets the span properties of the list level. Used for serialization only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XamlCompositePropertySerializable]
        [Browsable(false)]
        public SpanProperties SpanStyle
        {
            get
            {
                // Returns null when nothing is set, so the serializer writes no span style for a
                // default level.
                if (this.spanProperties == null || this.spanProperties.IsEmpty)
                {
                    return null;
                }
                else
                {
                    return this.spanProperties;
                }
            }
            set
            {
                this.SpanProperties = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ListLevelStyle"/>.
        /// </summary>
        public ListLevelStyle()
        {
            // Goes through the setter, so it raises a change notification. No handlers can be
            // attached yet at this point.
            this.HangingIndent = 24;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ListLevelStyle"/>, with copied values from an existing one.
        /// </summary>
        public ListLevelStyle(ListLevelStyle source)
        {
            // StyleName is not copied, so the copy starts with a null style name.
            this.NumberingFormat = source.NumberingFormat;
            this.LevelText = source.LevelText;
            this.StartingIndex = source.StartingIndex;
            this.Indent = source.Indent;
            this.HangingIndent = source.HangingIndent;

            // Copies the span values into this level's own SpanProperties instead of sharing the
            // source's instance.
            this.SpanProperties.CopyPropertiesFrom(source.SpanProperties);
        }

        void StylePropertyChanged(object sender, StylePropertyChangeEventArgs args)
        {
            this.OnPropertyValueChanged("SpanProperties", args.OldValue, args.NewValue);
        }

        internal event EventHandler<ListLevelPropertyChangeEventArgs> PropertyValueChanged;

        /// <summary>
        /// Raises the internal detailed event first, then the standard PropertyChanged with only
        /// the property name.
        /// </summary>
        protected internal virtual void OnPropertyValueChanged(string propertyName, object oldValue, object newValue)
        {
            if (this.PropertyValueChanged != null)
            {
                PropertyValueChanged(this, new ListLevelPropertyChangeEventArgs(propertyName, oldValue, newValue));
            }
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            ListLevelStyle other = obj as ListLevelStyle;
            if (other == null)
            {
                return false;
            }

            if (this.Indent != other.Indent)
            {
                return false;
            }

            if (this.HangingIndent != other.HangingIndent)
            {
                return false;
            }

            if (this.NumberingFormat != other.NumberingFormat)
            {
                return false;
            }

            if (this.LevelText != other.LevelText)
            {
                return false;
            }

            if (this.StartingIndex != other.StartingIndex)
            {
                return false;
            }

            // Compares only the properties listed on this instance against the other one, so a
            // property listed only on the other is not checked.
            foreach (StylePropertyBase spanProperty in this.SpanProperties.StyleProperties)
            {
                StylePropertyBase propertyInOther = other.SpanProperties.GetStyleProperty(spanProperty.PropertyDefinition);
                if (!Object.Equals(spanProperty.GetValueAsObject(null), propertyInOther.GetValueAsObject(null)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The GetHashCode method is suitable for hashing and searching algorithms.
        /// </summary>
        /// <returns>Returns the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Indent and HangingIndent are compared in Equals but left out of the hash. Equal
            // objects still hash alike, because the hash uses only part of what Equals compares.
            List<object> hashValues = new List<object>();
            hashValues.Add(this.NumberingFormat);
            hashValues.Add(this.LevelText);
            hashValues.Add(this.StartingIndex);
            foreach (StylePropertyBase spanProperty in this.SpanProperties.StyleProperties)
            {
                hashValues.Add(spanProperty);
            }
            return TelerikHelper.GetCombinedHashCode(hashValues);
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
