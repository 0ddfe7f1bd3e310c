/*
 * Immutable description of a bibliographic property, with a name, a display name that defaults to
 * the name, and example text.
 */
using System;
using Telerik.Windows.Documents;

namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    public class BibliographicReferencePropertyDefinition
    {
        public BibliographicReferencePropertyDefinition(string name, string exampleText)
        {
            this.Name = name;
            this.DisplayName = name;
            this.ExampleText = exampleText;
        }

        public BibliographicReferencePropertyDefinition(string name, string displayName, string exampleText)
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.ExampleText = exampleText;
        }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        public string ExampleText { get; private set; }

        /// <summary>
        /// Value equality: two definitions are equal only when Name, DisplayName and ExampleText
        /// all match by ordinal string comparison; null or any other type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BibliographicReferencePropertyDefinition;

            if (other == null)
            {
                return false;
            }

            var left = this != null;
            var right = other != null;
            var leftOrRight = left || right;
            var notBoth = !(left && right);

            if (leftOrRight && notBoth)
            {
                return false;
            }

            if (!left && !right)
            {
                return true;
            }

            return this.Name.Equals(other.Name) &&
                this.DisplayName.Equals(other.DisplayName) &&
                this.ExampleText.Equals(other.ExampleText);
        }

        public override int GetHashCode()
        {
            // Combines the same three strings that Equals compares, so equal definitions hash
            // alike and can serve as dictionary keys.
            return TelerikHelper.GetCombinedHashCode(
                this.Name,
                this.DisplayName,
                this.ExampleText);
        }
    }
}
