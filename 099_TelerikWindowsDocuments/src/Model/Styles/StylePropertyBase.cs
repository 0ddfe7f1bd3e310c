namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// One style property of a properties object. Its effective value comes, in order, from a
    /// local value, from the parent element (for the few properties that inherit one), from the
    /// styles that apply, and from the definition's default; <see cref="ValueSource"/> tells which.
    /// When a change around it (its style, its parent, its document) changes the effective value,
    /// the owner element or owner style is told through OnPropertyValueChanged.
    /// </summary>
    public abstract class StylePropertyBase
    {
        private object lastKnownValue;
        private bool isLastKnownValueValid;

        /// <summary>
        /// Gets the definition of the property.
        /// </summary>
        public abstract IStylePropertyDefinition PropertyDefinition { get; }

        /// <summary>
        /// Gets where the effective value comes from.
        /// </summary>
        public abstract RadValueSource ValueSource { get; }

        internal abstract DocumentElementPropertiesBase PropertyContainerBase { get; }

        /// <summary>
        /// Gets the effective value, or null when nothing but the definition's default gives one.
        /// </summary>
        public abstract object GetValueAsObject(DocumentElement initialValueEvaluationCaller);

        /// <summary>
        /// Gets the effective value, falling back on the definition's default.
        /// </summary>
        public abstract object GetValueOrDefaultAsObject();

        /// <summary>
        /// Sets the local value; null clears it.
        /// </summary>
        public abstract void SetValue(object value);

        /// <summary>
        /// Clears the local value.
        /// </summary>
        public void ClearValue()
        {
            this.SetValue(null);
        }

        public abstract bool HasLocalValue();

        /// <summary>
        /// A property is written out by exporters only when it is set locally.
        /// </summary>
        public bool ShouldExport()
        {
            return this.HasLocalValue();
        }

        internal virtual void ParentChangingCallback()
        {
            this.RememberValue();
        }

        internal virtual void ParentChangedCallback()
        {
            this.CheckForValueChange(RadValueSource.Parent);
        }

        internal virtual void ParentStylePropertyChangedCallback(IStylePropertyDefinition propertyDefinition, object oldValue)
        {
            if (propertyDefinition == this.PropertyDefinition)
            {
                // A table cell's padding and text alignment take the table style's value as a
                // parent value, so a change of that style is checked from the parent source.
                this.CheckForValueChange(RadValueSource.Parent);
            }
        }

        internal virtual void ParentStyleChangingCallback()
        {
            this.RememberValue();
        }

        internal virtual void ParentStyleChangedCallback()
        {
            this.CheckForValueChange(RadValueSource.Style);
        }

        internal virtual void StyleChangingCallback()
        {
            this.RememberValue();
        }

        internal virtual void StyleChangedCallback()
        {
            this.CheckForValueChange(RadValueSource.Style);
        }

        internal virtual void StylePropertyValueChangingCallback(IStylePropertyDefinition propertyDefinition)
        {
            if (propertyDefinition == this.PropertyDefinition)
            {
                this.RememberValue();
            }
        }

        internal virtual void StylePropertyValueChangedCallback(IStylePropertyDefinition propertyDefinition)
        {
            if (propertyDefinition == this.PropertyDefinition)
            {
                this.CheckForValueChange(RadValueSource.Style);
            }
        }

        internal virtual void DocumentChangingCallback()
        {
            this.RememberValue();
        }

        internal virtual void DocumentChangedCallback()
        {
            this.CheckForValueChange(RadValueSource.Default);
        }

        /// <summary>
        /// Keeps the effective value as it is now, so that a later check can tell whether it changed.
        /// </summary>
        protected void RememberValue()
        {
            this.lastKnownValue = this.GetValueOrDefaultAsObject();
            this.isLastKnownValueValid = true;
        }

        /// <summary>
        /// Called when the value that <paramref name="changedSource"/> would give may have changed.
        /// A value from a source that takes precedence hides the change; otherwise a different
        /// effective value is reported to the owner. Without a remembered value there is nothing
        /// to compare with, and the current value is only remembered.
        /// </summary>
        protected void CheckForValueChange(RadValueSource changedSource)
        {
            if (this.ValueSource > changedSource)
            {
                return;
            }

            object newValue = this.GetValueOrDefaultAsObject();
            object oldValue = this.lastKnownValue;
            bool hadValue = this.isLastKnownValueValid;
            this.lastKnownValue = newValue;
            this.isLastKnownValueValid = true;

            if (hadValue && !object.Equals(oldValue, newValue))
            {
                this.OnValueChanged(oldValue, newValue);
            }
        }

        internal void OnValueChanged(object oldValue, object newValue)
        {
            DocumentElementPropertiesBase container = this.PropertyContainerBase;
            if (container.IsOriginalProperties)
            {
                return;
            }

            if (container.OwnerDocumentElement != null)
            {
                container.OwnerDocumentElement.OnPropertyValueChanged(this.PropertyDefinition, oldValue, newValue);
            }
            else if (container.OwnerStyle != null)
            {
                container.OwnerStyle.OnPropertyValueChanged(this.PropertyDefinition, oldValue, newValue);
            }
        }
    }
}
