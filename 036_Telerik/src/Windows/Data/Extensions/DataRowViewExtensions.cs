/*
 * Reads a typed value from a DataRowView by column name. It tries a direct column match, then the
 * name with surrounding brackets trimmed, then a type-descriptor property, and finally returns
 * default(T).
 */
using System.ComponentModel;
using System.Data;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data.Extensions
{
    public static class DataRowViewExtensions
    {
        public static T Field<T>(this DataRowView rowView, string columnName)
        {
            if (rowView.Row.Table.Columns.Contains(columnName))
            {
                return UnboxT<T>.Unbox(rowView.Row[columnName]);
            }
            else if (columnName.Contains("["))
            {
                // Trim strips brackets only at the ends, so "[Total]" looks up "Total".
                return UnboxT<T>.Unbox(rowView.Row[columnName.Trim('[', ']')]);
            }

            PropertyDescriptor pd = TypeDescriptor.GetProperties(rowView)[columnName];
            if (pd != null)
            {
                return UnboxT<T>.Unbox(pd.GetValue(rowView));
            }

            return default(T);
        }
    }
}
