/*
 * Converts a query value into a LINQ constant shaped for the cloud storage query text. DateTime
 * and Guid become invariant-culture strings, strings get their backslashes escaped, and other
 * values are wrapped unchanged. value must not be null, since GetType is called on it.
 */
using System;
using System.Linq.Expressions;
using System.Globalization;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class CloudStorageQueryValueFormatter
    {
        internal const string ISO8601 = "yyyy-MM-ddTHH:mmm:ssss.fffZ";

        public ConstantExpression FormatValueAsConstant(object value)
        {
            Type valueType = value.GetType();
            if (valueType.Equals(typeof(DateTime)))
            {
                string formattedDate = ((DateTime)value).ToString(ISO8601, CultureInfo.InvariantCulture);

                return Expression.Constant(formattedDate, formattedDate.GetType());
            }

            if (valueType.Equals(typeof(Guid)))
            {
                string formattedGuid = ((Guid)value).ToString(null, CultureInfo.InvariantCulture);
                return Expression.Constant(formattedGuid, formattedGuid.GetType());
            }

            if(valueType.Equals(typeof(string)))
            {
                string stringValue = value as string;
                // Pairs are collapsed first, so escaped input is not escaped twice: both a\b and
                // a\\b end as a\\b.
                stringValue = stringValue.Replace(@"\\", @"\").Replace(@"\", @"\\");
                return Expression.Constant(stringValue, stringValue.GetType());
            }

            return Expression.Constant(value);
        }
    }
}
