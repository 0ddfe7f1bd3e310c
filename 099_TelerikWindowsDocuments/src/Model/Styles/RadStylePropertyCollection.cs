using System.Collections.Generic;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// The style properties of one properties object by their definitions, kept in the order of
    /// the definitions' global indexes.
    /// </summary>
    internal class RadStylePropertyCollection
    {
        private readonly SortedList<int, StylePropertyBase> byIndex = new SortedList<int, StylePropertyBase>();

        public IEnumerable<StylePropertyBase> Properties
        {
            get
            {
                return this.byIndex.Values;
            }
        }

        public IEnumerable<IStylePropertyDefinition> PropertyDefinitions
        {
            get
            {
                foreach (StylePropertyBase property in this.byIndex.Values)
                {
                    yield return property.PropertyDefinition;
                }
            }
        }

        /// <summary>
        /// A second property for the same definition replaces the first.
        /// </summary>
        public void Add(IStylePropertyDefinition propertyDefinition, StylePropertyBase property)
        {
            this.byIndex[propertyDefinition.GlobalPropertyIndex] = property;
        }

        public bool TryGetValue(IStylePropertyDefinition propertyDefinition, out StylePropertyBase property)
        {
            if (propertyDefinition == null)
            {
                property = null;
                return false;
            }

            return this.byIndex.TryGetValue(propertyDefinition.GlobalPropertyIndex, out property)
                && property.PropertyDefinition == propertyDefinition;
        }
    }
}
