/*
 * Identifies a property-set property by name and type, along with its current value, read-only
 * flag and custom attributes.
 */
using System;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    public class PropertySetPropertyInfo
    {
        internal string PropertyName { get; set; }
        
        internal Type PropertyType { get; set; }
        
        internal object CurrentContextValue { get; set; }
        
        internal bool IsReadOnly { get; set; }

        internal object[] CustomAttributes { get; set; }

        /// <summary>
        /// Only PropertyName and PropertyType take part in equality, so two infos that differ only
        /// in value, IsReadOnly or attributes are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertySetPropertyInfo p = obj as PropertySetPropertyInfo;

            if (p != null && p.PropertyType == this.PropertyType && p.PropertyName == this.PropertyName)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Combines the same two members used by Equals, so equal infos get equal hash codes.
            return this.PropertyName.GetHashCode() ^ this.PropertyType.GetHashCode();
        }
    }
}
