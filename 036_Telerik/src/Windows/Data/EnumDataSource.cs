using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A member of an enumeration with the name to show for it.
    /// </summary>
    public class EnumMemberViewModel
    {
        public EnumMemberViewModel(object value, string name, string displayName)
        {
            this.Value = value;
            this.Name = name;
            this.DisplayName = displayName;
        }

        public object Value { get; private set; }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }

    /// <summary>
    /// The members of an enumeration as items to choose from.
    /// </summary>
    public static class EnumDataSource
    {
        /// <summary>
        /// The browsable members of the enumeration (or of the enumeration a nullable wraps), in
        /// declaration order, named by their Display or Description attribute, else by their name.
        /// </summary>
        public static IEnumerable<EnumMemberViewModel> FromType(Type enumType)
        {
            Type type = enumType.GetNonNullableType();
            if (!type.IsEnum)
            {
                throw new ArgumentException(string.Format("{0} is not an enumeration.", enumType), "enumType");
            }

            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => field.GetCustomAttributes(typeof(BrowsableAttribute), false).OfType<BrowsableAttribute>().All(a => a.Browsable))
                .Select(field => new EnumMemberViewModel(field.GetValue(null), field.Name, GetDisplayName(field)))
                .ToList();
        }

        private static string GetDisplayName(FieldInfo field)
        {
            DisplayAttribute display = field.GetCustomAttributes(typeof(DisplayAttribute), false).OfType<DisplayAttribute>().FirstOrDefault();
            if (display != null && display.GetName() != null)
            {
                return display.GetName();
            }

            DescriptionAttribute description = field.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description != null ? description.Description : field.Name;
        }
    }
}
