using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders.Html.CSS;

namespace Telerik.Windows.Documents.FormatProviders.Html.Import.CssEngine
{
    /// <summary>
    /// Style properties by name, as one element or rule has them. Shorthands are split into the properties
    /// that they set (margin into margin-top, margin-right..., border into border-left-width, border-left-style,
    /// border-left-color..., text-decoration into text-decoration-underline and text-decoration-strikethrough,
    /// font, background and list-style into their parts), each pointing at its term of the shorthand. A later
    /// declaration of a property replaces an earlier one unless only the earlier one is !important.
    /// </summary>
    internal class CssDeclarationCollection
    {
        private static readonly string[] Sides = { "top", "right", "bottom", "left" };
        private static readonly HashSet<string> BorderStyles = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "none", "hidden", "dotted", "dashed", "solid", "double", "groove", "ridge", "inset", "outset"
        };
        private static readonly HashSet<string> BorderWidths = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "thin", "medium", "thick" };
        private static readonly HashSet<string> FontStyles = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "italic", "oblique" };
        private static readonly HashSet<string> FontWeights = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "bold", "bolder", "lighter" };
        private static readonly HashSet<string> FontSizes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "xx-small", "x-small", "small", "medium", "large", "x-large", "xx-large", "larger", "smaller"
        };

        private readonly Dictionary<string, StyleClassPropertyDeclarationBase> properties = new Dictionary<string, StyleClassPropertyDeclarationBase>();

        public CssDeclarationCollection()
        {
        }

        public CssDeclarationCollection(IEnumerable<Declaration> declarations)
        {
            foreach (Declaration declaration in declarations)
            {
                this.Add(declaration);
            }
        }

        public IDictionary<string, StyleClassPropertyDeclarationBase> Properties
        {
            get { return this.properties; }
        }

        /// <summary>
        /// Adds the properties that a declaration read from CSS sets.
        /// </summary>
        public void Add(Declaration declaration)
        {
            IList<PropertyValue> terms = declaration.Expression.PropertyValues;
            string name = declaration.Name;

            if (name == "margin" || name == "padding")
            {
                this.AddBox(declaration, name + "-{0}");
            }
            else if (name == "border-width" || name == "border-style" || name == "border-color")
            {
                this.AddBox(declaration, "border-{0}-" + name.Substring("border-".Length));
            }
            else if (name == "border" || Sides.Any(side => name == "border-" + side))
            {
                IEnumerable<string> sides = name == "border" ? Sides : new[] { name.Substring("border-".Length) };
                int width = IndexOf(terms, t => t.Type == PropertyValueType.Number || BorderWidths.Contains(t.Value));
                int style = IndexOf(terms, t => t.Type == PropertyValueType.Ident && BorderStyles.Contains(t.Value));
                int color = IndexOf(terms, t => t.Type == PropertyValueType.Hex || t.Type == PropertyValueType.Function ||
                    (t.Type == PropertyValueType.Ident && !BorderStyles.Contains(t.Value) && !BorderWidths.Contains(t.Value)));
                foreach (string side in sides)
                {
                    this.AddTerm(declaration, "border-" + side + "-width", width);
                    this.AddTerm(declaration, "border-" + side + "-style", style);
                    this.AddTerm(declaration, "border-" + side + "-color", color);
                }
            }
            else if (name == "background")
            {
                this.AddTerm(declaration, "background-color", IndexOf(terms, t => t.Type == PropertyValueType.Hex || t.Type == PropertyValueType.Function ||
                    (t.Type == PropertyValueType.Ident && (string.Equals(t.Value, "transparent", StringComparison.OrdinalIgnoreCase) || !t.ToColor().IsEmpty))));
            }
            else if (name == "list-style")
            {
                this.AddTerm(declaration, "list-style-type", IndexOf(terms, t => t.Type == PropertyValueType.Ident && HtmlHelper.StringToListNumberingFormat(t.Value).HasValue));
            }
            else if (name == "text-decoration")
            {
                for (int i = 0; i < terms.Count; i++)
                {
                    string value = terms[i].Value.ToLowerInvariant();
                    if (value == "underline" || value == "none")
                    {
                        this.AddTerm(declaration, "text-decoration-underline", i);
                    }

                    if (value == "line-through" || value == "none")
                    {
                        this.AddTerm(declaration, "text-decoration-strikethrough", i);
                    }
                }
            }
            else if (name == "font")
            {
                this.AddFont(declaration);
            }
            else
            {
                this.Set(name, new StyleClassPropertyParsedDeclaration(declaration));
            }
        }

        /// <summary>
        /// Adds a property that the importer gives an element; text-decoration with a decoration rather than
        /// CSS text sets the underline.
        /// </summary>
        public void Add(StyleClassPropertyDeclarationBase declaration)
        {
            string name = declaration.Name;
            if (name == "text-decoration")
            {
                string text = declaration.NotParsedValueString as string;
                if (text == null || text.IndexOf("underline", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    this.Set("text-decoration-underline", declaration);
                }

                if (text != null && text.IndexOf("line-through", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    this.Set("text-decoration-strikethrough", declaration);
                }

                return;
            }

            this.Set(name, declaration);
        }

        /// <summary>
        /// Takes every property of the other collection, by the same rule as adding them one by one.
        /// </summary>
        public void AddRange(CssDeclarationCollection other)
        {
            foreach (KeyValuePair<string, StyleClassPropertyDeclarationBase> property in other.properties)
            {
                this.Set(property.Key, property.Value);
            }
        }

        private void Set(string name, StyleClassPropertyDeclarationBase declaration)
        {
            StyleClassPropertyDeclarationBase existing;
            if (this.properties.TryGetValue(name, out existing) && existing.Important && !declaration.Important)
            {
                return;
            }

            this.properties[name] = declaration;
        }

        private void AddTerm(Declaration declaration, string name, int termIndex)
        {
            if (termIndex >= 0)
            {
                this.Set(name, new StyleClassPropertyParsedDeclaration(declaration, termIndex));
            }
        }

        // One value sets all four sides; two set top and bottom, then right and left; three set top, right and
        // left, bottom; four set top, right, bottom, left.
        private void AddBox(Declaration declaration, string nameFormat)
        {
            int count = declaration.Expression.PropertyValues.Count;
            if (count == 0)
            {
                return;
            }

            int[] indexes;
            switch (count)
            {
                case 1:
                    indexes = new[] { 0, 0, 0, 0 };
                    break;
                case 2:
                    indexes = new[] { 0, 1, 0, 1 };
                    break;
                case 3:
                    indexes = new[] { 0, 1, 2, 1 };
                    break;
                default:
                    indexes = new[] { 0, 1, 2, 3 };
                    break;
            }

            for (int i = 0; i < Sides.Length; i++)
            {
                this.AddTerm(declaration, string.Format(nameFormat, Sides[i]), indexes[i]);
            }
        }

        // font: [style] [variant] [weight] size[/line-height] family
        private void AddFont(Declaration declaration)
        {
            IList<PropertyValue> terms = declaration.Expression.PropertyValues;
            int i = 0;
            for (; i < terms.Count; i++)
            {
                PropertyValue term = terms[i];
                if (term.Type == PropertyValueType.Ident && FontStyles.Contains(term.Value))
                {
                    this.AddTerm(declaration, "font-style", i);
                }
                else if ((term.Type == PropertyValueType.Ident && FontWeights.Contains(term.Value)) ||
                    (term.Type == PropertyValueType.Number && !term.Unit.HasValue && term.Value.Length == 3 && term.Value.EndsWith("00", StringComparison.Ordinal)))
                {
                    this.AddTerm(declaration, "font-weight", i);
                }
                else if (term.Type == PropertyValueType.Number || (term.Type == PropertyValueType.Ident && FontSizes.Contains(term.Value)))
                {
                    break;
                }
            }

            if (i >= terms.Count)
            {
                return;
            }

            this.AddTerm(declaration, "font-size", i);
            i++;
            if (i < terms.Count && declaration.Expression.GetSeparator(i) == " / ")
            {
                this.AddTerm(declaration, "line-height", i);
                i++;
            }

            if (i < terms.Count)
            {
                this.AddTerm(declaration, "font-family", i);
            }
        }

        private static int IndexOf(IList<PropertyValue> terms, Func<PropertyValue, bool> predicate)
        {
            for (int i = 0; i < terms.Count; i++)
            {
                if (predicate(terms[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
