using System.Collections.Generic;
using System.Text;

namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// The value of a CSS declaration: its terms in order, for example 1px, solid and #000 of "border: 1px solid #000".
    /// </summary>
    public class Expression
    {
        private readonly List<PropertyValue> propertyValues = new List<PropertyValue>();
        private readonly List<string> separators = new List<string>();

        public IList<PropertyValue> PropertyValues
        {
            get { return this.propertyValues; }
        }

        /// <summary>
        /// Adds a term with the separator written before it (" ", ", " or " / ").
        /// </summary>
        internal void Add(PropertyValue value, string separator)
        {
            this.propertyValues.Add(value);
            this.separators.Add(separator);
        }

        /// <summary>
        /// The separator written before the term at the index: " ", ", " or " / ".
        /// </summary>
        internal string GetSeparator(int index)
        {
            return index > 0 && index < this.separators.Count ? this.separators[index] : " ";
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < this.propertyValues.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(this.GetSeparator(i));
                }

                builder.Append(this.propertyValues[i].ToString());
            }

            return builder.ToString();
        }
    }
}
