namespace Telerik.Windows.Documents.FormatProviders.Html
{
    using System.Collections.Generic;
    using Telerik.Windows.Documents.FormatProviders.Html.CSS;
    using Telerik.Windows.Documents.FormatProviders.Html.Parsing;

    /// <summary>
    /// Defines a style class property defined in css.The PropertyValue is a parsed expression.
    /// </summary>
    internal class StyleClassPropertyParsedDeclaration : StyleClassPropertyDeclarationBase
    {
        /// <summary>
        /// Defaults to zero with the single-argument constructor, selecting the first term of the
        /// expression.
        /// </summary>
        int termValueIndex;
        CSS.Declaration parsedDeclaration;
        List<EvaluatorPropertyValueBase> termValues;

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleClassPropertyParsedDeclaration"/> class.
        /// </summary>
        /// <param name="parsedDeclaration">Parsed css declaration.</param>
        public StyleClassPropertyParsedDeclaration(CSS.Declaration parsedDeclaration)
        {
            this.parsedDeclaration = parsedDeclaration;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleClassPropertyParsedDeclaration"/> class.
        /// </summary>
        /// <param name="parsedDeclaration">Parsed css declaration.</param>
        /// <param name="termValueIndex">Index of the term value.</param>
        public StyleClassPropertyParsedDeclaration(CSS.Declaration parsedDeclaration, int termValueIndex)
        {
            this.parsedDeclaration = parsedDeclaration;
            this.termValueIndex = termValueIndex;
        }

        /// <summary>
        /// Gets a value indicating whenever the property is with the !important flag.
        /// </summary>
        public override bool Important
        {
            get
            {
                return this.parsedDeclaration.Important;
            }
        }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        public override string Name
        {
            get
            {
                return this.parsedDeclaration.Name;
            }
        }

        /// <summary>
        /// Gets the term values.
        /// </summary>
        IList<EvaluatorPropertyValueBase> TermValues
        {
            get
            {
                // Terms are built once on first access and cached; later setter changes stay in
                // this cached list, not in parsedDeclaration.
                if (this.termValues == null)
                {
                    this.termValues = new List<EvaluatorPropertyValueBase>();

                    foreach (CSS.PropertyValue pValue in this.parsedDeclaration.Expression.PropertyValues)
                    {
                        this.termValues.Add(new EvaluatorPropertyValueParsed(pValue));
                    }
                }
                return this.termValues;
            }
        }

        /// <summary>
        /// Gets or sets the property expression value.
        /// </summary>
        public override EvaluatorPropertyValueBase PropertyValue
        {
            get
            {
                // An index past the end, for example 2 with two terms, gives null instead of
                // throwing.
                if (this.TermValues.Count > this.termValueIndex)
                {
                    return this.TermValues[this.termValueIndex];
                }

                return null;
            }
            set
            {
                // Unlike the getter, setting past the term count throws, since no slot exists to
                // replace.
                if (this.TermValues.Count > this.termValueIndex)
                {
                    this.TermValues[this.termValueIndex] = value;
                    return;
                }

                throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// Gets the not parsed value of the style property.
        /// </summary>
        public override object NotParsedValueString
        {
            get
            {
                // Built from the parsed expression each time, so values assigned through
                // PropertyValue are not reflected here.
                return this.parsedDeclaration.Expression.ToString();
            }
        }
    }
}
