namespace Telerik.Windows.Documents.FormatProviders.Html
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.FormatProviders.Html.CSS;
    using Telerik.Windows.Documents.FormatProviders.Html.Parsing;

    /// <summary>
    /// Defines a style class property defined in css.
    /// </summary>
    internal class StyleClassPropertyDeclaration : StyleClassPropertyDeclarationBase
    {
        private string name;
        private bool important;
        /// <summary>
        /// Starts empty, so with the name-only constructor PropertyValue and NotParsedValueString
        /// throw ArgumentOutOfRangeException until a value is set.
        /// </summary>
        private List<EvaluatorPropertyValueBase> termValues = new List<EvaluatorPropertyValueBase>();

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleClassPropertyDeclaration"/> class.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        public StyleClassPropertyDeclaration(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleClassPropertyDeclaration"/> class.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="value">Value of the property.</param>
        public StyleClassPropertyDeclaration(string name, object value)
        {
            this.name = name;
            // A single plain value is wrapped as the first and only term.
            this.termValues.Add(new EvaluatorPropertyValue(value));
        }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Gets a value indicating whenever the property is with the !important flag.
        /// </summary>
        public override bool Important
        {
            get
            {
                return this.important;
            }
        }

        /// <summary>
        /// Sets whenever the property is with the !important flag.
        /// </summary>
        /// <param name="value">Value for the !important flag.</param>
        public void SetImportant(bool value)
        {
            this.important = value;
        }

        /// <summary>
        /// Gets or sets the property expression value.
        /// </summary>
        public override EvaluatorPropertyValueBase PropertyValue
        {
            get
            {
                // Only the first term is ever exposed, even though a list is kept.
                return this.termValues[0];
            }
            set
            {
                // Setting replaces the whole list with one term instead of changing an element in
                // place.
                this.termValues = new List<EvaluatorPropertyValueBase>() { value };
            }
        }

        /// <summary>
        /// Gets the not parsed value of the style property.
        /// </summary>
        public override object NotParsedValueString
        {
            get
            {
                // Returns the raw stored object, which need not be a string despite the name.
                return this.termValues[0].Value;
            }
        }
    }
}
