/*
 * Builds filter property definitions from item property metadata. ShouldGenerateFilter decides for
 * each property: its filter-specific setting wins, and the field setting is the fallback.
 * ToOrderedAutoGenerateFilterItemPropertyDefinitions keeps the properties that pass, sorts them
 * with ItemPropertyInfoOrderComparer, wraps each one and returns a list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.Data.DataFilter
{
    public static class ItemPropertiesExtensions
    {
        /// <summary>
        /// The result is deferred through yield, so every enumeration creates new
        /// ItemPropertyDefinition instances.
        /// </summary>
        public static IEnumerable<ItemPropertyDefinition> ToItemPropertyDefinitions(this IEnumerable<ItemPropertyInfo> source)
        {
            foreach (ItemPropertyInfo itemPropertyInfo in source)
            {
                yield return new ItemPropertyDefinition(itemPropertyInfo);
            }
        }
        internal static bool ShouldGenerateFilter(this ItemPropertyInfo ipi)
        {
            bool? shouldAutoGenerateFilter = ipi.ShouldAutoGenerateFilter();
            // A null value means the property has no filter-specific setting, so the field setting
            // decides.
            if (shouldAutoGenerateFilter.HasValue == false)
            {
                return ipi.ShouldAutoGenerateField();
            }

            return shouldAutoGenerateFilter.Value;
        }
       
        public static IList<ItemPropertyDefinition> ToOrderedAutoGenerateFilterItemPropertyDefinitions(this IEnumerable<ItemPropertyInfo> source)
        {
            // ToList runs the deferred pipeline once, so callers get a fixed set of instances.
            return source.Where(ipi => ipi.ShouldGenerateFilter()).OrderBy(ipi => ipi, ItemPropertyInfoOrderComparer.Instance).ToItemPropertyDefinitions().ToList();
        }
    }
}
