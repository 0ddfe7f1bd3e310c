namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// A style property with a value of type <typeparamref name="TValue"/> in a properties object
    /// of type <typeparamref name="TProperties"/>. See <see cref="StylePropertyBase"/> for where
    /// the value comes from.
    /// </summary>
    public class StyleProperty<TValue, TProperties> : StylePropertyBase
        where TProperties : DocumentElementPropertiesBase
    {
        private readonly TProperties propertyContainer;
        private readonly StylePropertyDefinition<TValue, TProperties> propertyDefinition;
        private TValue localValue;
        private bool hasLocalValue;

        public StyleProperty(TProperties propertyContainer, StylePropertyDefinition<TValue, TProperties> propertyDefinition)
        {
            this.propertyContainer = propertyContainer;
            this.propertyDefinition = propertyDefinition;
            propertyContainer.RegisterStyleProperty(this);
        }

        public TProperties PropertyContainer
        {
            get
            {
                return this.propertyContainer;
            }
        }

        public override IStylePropertyDefinition PropertyDefinition
        {
            get
            {
                return this.propertyDefinition;
            }
        }

        internal override DocumentElementPropertiesBase PropertyContainerBase
        {
            get
            {
                return this.propertyContainer;
            }
        }

        public override RadValueSource ValueSource
        {
            get
            {
                RadValueSource source;
                this.Evaluate(null, out source);
                return source;
            }
        }

        /// <summary>
        /// Gets the effective value; null (or the type's default) when nothing but the
        /// definition's default gives one.
        /// </summary>
        public TValue GetValue()
        {
            RadValueSource source;
            return this.Evaluate(null, out source);
        }

        /// <summary>
        /// Gets the effective value, falling back on the definition's default.
        /// </summary>
        public TValue GetValueOrDefault()
        {
            RadValueSource source;
            TValue value = this.Evaluate(null, out source);
            return source == RadValueSource.Default ? this.GetDefaultValueOverride() : value;
        }

        public void SetValue(TValue value)
        {
            this.RememberValue();
            this.localValue = value;
            this.hasLocalValue = value != null;
            this.CheckForValueChange(RadValueSource.Local);
        }

        public override void SetValue(object value)
        {
            this.SetValue(value == null ? default(TValue) : (TValue)value);
        }

        public override bool HasLocalValue()
        {
            return this.hasLocalValue;
        }

        public override object GetValueAsObject(DocumentElement initialValueEvaluationCaller)
        {
            RadValueSource source;
            return this.Evaluate(initialValueEvaluationCaller, out source);
        }

        public override object GetValueOrDefaultAsObject()
        {
            return this.GetValueOrDefault();
        }

        /// <summary>
        /// Gets whether only a local value counts, so that styles and parents give none.
        /// </summary>
        internal virtual bool IsLocalOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The value the parent element hands down to this property, or null when it hands down
        /// none; most properties inherit nothing this way.
        /// </summary>
        protected virtual TValue GetLocalParentValueOverride()
        {
            return default(TValue);
        }

        /// <summary>
        /// The value used when nothing else gives one: the definition's default.
        /// </summary>
        protected virtual TValue GetDefaultValueOverride()
        {
            return this.propertyDefinition.DefaultValue;
        }

        private TValue Evaluate(DocumentElement initialValueEvaluationCaller, out RadValueSource source)
        {
            if (this.hasLocalValue)
            {
                source = RadValueSource.Local;
                return this.localValue;
            }

            if (this.IsLocalOnly)
            {
                source = RadValueSource.Default;
                return default(TValue);
            }

            TValue parentValue = this.GetLocalParentValueOverride();
            if (parentValue != null)
            {
                source = RadValueSource.Parent;
                return parentValue;
            }

            object styleValue = this.GetStyleValue(initialValueEvaluationCaller);
            if (styleValue != null)
            {
                source = RadValueSource.Style;
                return (TValue)styleValue;
            }

            source = RadValueSource.Default;
            return default(TValue);
        }

        /// <summary>
        /// The properties of a style take values from the styles it is based on, then from the
        /// document's default style. The properties of an element take them from its own style,
        /// then from the styles of its ancestors, up to the document's default style.
        /// </summary>
        private object GetStyleValue(DocumentElement initialValueEvaluationCaller)
        {
            StyleDefinition ownerStyle = this.propertyContainer.OwnerStyle;
            if (ownerStyle != null)
            {
                object value = ownerStyle.BasedOn == null ? null : ownerStyle.BasedOn.GetPropertyValue(this.propertyDefinition, initialValueEvaluationCaller);
                if (value == null && ownerStyle.Document != null && ownerStyle.Document.Style != null && ownerStyle.Document.Style != ownerStyle)
                {
                    value = ownerStyle.Document.Style.GetPropertyValue(this.propertyDefinition, initialValueEvaluationCaller);
                }

                return value;
            }

            DocumentElement owner = this.propertyContainer.OwnerDocumentElement;
            if (owner == null)
            {
                return null;
            }

            DocumentElement caller = initialValueEvaluationCaller ?? owner;
            StyleDefinition ownStyle = this.propertyContainer.Style;
            if (ownStyle != null)
            {
                object value = ownStyle.GetPropertyValue(this.propertyDefinition, caller);
                if (value != null)
                {
                    return value;
                }
            }

            for (DocumentElement element = owner.Parent; element != null; element = element.Parent)
            {
                StyleDefinition style = element.Style;
                if (style != null)
                {
                    object value = style.GetPropertyValue(this.propertyDefinition, caller);
                    if (value != null)
                    {
                        return value;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// A style property that only ever has a local value: styles and parents give it nothing.
    /// </summary>
    public class LocalStyleProperty<TValue, TProperties> : StyleProperty<TValue, TProperties>
        where TProperties : DocumentElementPropertiesBase
    {
        public LocalStyleProperty(TProperties propertyContainer, StylePropertyDefinition<TValue, TProperties> propertyDefinition)
            : base(propertyContainer, propertyDefinition)
        {
        }

        internal override bool IsLocalOnly
        {
            get
            {
                return true;
            }
        }
    }
}
