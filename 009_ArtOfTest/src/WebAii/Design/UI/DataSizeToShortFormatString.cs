/*
 * Two converters split one byte count into its number part and its unit part. Each passes the
 * bound value to GeneralUtilities.FormatByteSize with base 1024 and keeps only one of the two
 * results it reports. Both return null for an unset dependency value.
 */
using System;
using System.Windows.Data;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(Object), typeof(String))]
    public class DataSizeToShortFormatString_NumberOnly : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value)
        {
            if(value == System.Windows.DependencyProperty.UnsetValue)
            {
                return null;
            }

            decimal num;
            string type;
            // The value is converted to long, made non-negative with Math.Abs and cast to ulong,
            // so -2048 and 2048 give the same result.
            GeneralUtilities.FormatByteSize((ulong)System.Math.Abs((long)System.Convert.ChangeType(value, typeof(long))), out num, out type, 1024);

            // The "0.#" format keeps at most one decimal digit and drops a trailing zero, so 1.50
            // shows as "1.5" and 2.00 as "2".
            return string.Format("{0:0.#}", num);
        }
    }

    [ValueConversion(typeof(Object), typeof(String))]
    public class DataSizeToShortFormatString_UnitTypeOnly : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value)
        {
            if (value == System.Windows.DependencyProperty.UnsetValue)
            {
                return null;
            }

            decimal num;
            string type;
            GeneralUtilities.FormatByteSize((ulong)System.Math.Abs((long)System.Convert.ChangeType(value, typeof(long))), out num, out type, 1024);

            return type;
        }
    }
}
