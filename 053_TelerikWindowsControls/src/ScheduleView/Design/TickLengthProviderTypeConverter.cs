/*
 * Turns text typed in a designer property grid into tick providers and offers a fixed list of
 * choices for it. GetStandardValues lists the keys of a static dictionary built once in the static
 * constructor, with "Auto" placed first. ConvertFrom, and ConvertTo when handed a string, both go
 * through ConvertFromAString. That method reads a leading count and a unit keyword into a
 * FixedTickProvider, or returns null for "Auto".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telerik.Windows.Controls.ScheduleView.Design
{
    /// <summary>
    /// Converts classes implementing the <see cref="ITickProvider"/> interface to string so that they would appear correcty 
    /// in the Properties panel. 
    /// </summary>
    public class TickLengthProviderTypeConverter : TypeConverter
    {
        /// <summary>
        /// Keyed case-insensitively under the current culture, so a lookup of "1H" would find "1h";
        /// GetStandardValues exposes the keys as the designer's choices.
        /// </summary>
        static readonly Dictionary<string, ITickProvider> DefaultTickLengthProviders;

        /// <summary>
        /// The entries write one hour in two ways: "1h" puts 60 in the first DateTimeInterval slot,
        /// while "3h" puts 3 in the second slot and "1day" puts 1 in the third.
        /// </summary>
        static TickLengthProviderTypeConverter()
        {
            DefaultTickLengthProviders = new Dictionary<string, ITickProvider>(StringComparer.CurrentCultureIgnoreCase);

            DefaultTickLengthProviders.Add("1min", new FixedTickProvider(new DateTimeInterval(1, 0, 0, 0, 0)));
            DefaultTickLengthProviders.Add("5min", new FixedTickProvider(new DateTimeInterval(5, 0, 0, 0, 0)));
            DefaultTickLengthProviders.Add("10min", new FixedTickProvider(new DateTimeInterval(10, 0, 0, 0, 0)));
            DefaultTickLengthProviders.Add("15min", new FixedTickProvider(new DateTimeInterval(15, 0, 0, 0, 0)));
            DefaultTickLengthProviders.Add("30min", new FixedTickProvider(new DateTimeInterval(30, 0, 0, 0, 0)));
            DefaultTickLengthProviders.Add("1h", new FixedTickProvider(new DateTimeInterval(60, 0, 0, 0, 0)));
            DefaultTickLengthProviders.Add("3h", new FixedTickProvider(new DateTimeInterval(0, 3, 0, 0, 0)));
            DefaultTickLengthProviders.Add("6h", new FixedTickProvider(new DateTimeInterval(0, 6, 0, 0, 0)));
            DefaultTickLengthProviders.Add("12h", new FixedTickProvider(new DateTimeInterval(0, 12, 0, 0, 0)));
            DefaultTickLengthProviders.Add("1day", new FixedTickProvider(new DateTimeInterval(0, 0, 1, 0, 0)));

        }
        #region TypeConverter Interface

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only ITickProvider is reported as a target; ConvertTo's string branch matches this by
        /// returning a provider rather than text.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ITickProvider))
            {
                return true;
            }

            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return this.ConvertFromAString(value as string);
        }

        /// <summary>
        /// A string value is parsed whatever destinationType asks for; any other value is handed to
        /// the base TypeConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is string)
            {
                return this.ConvertFromAString((string)value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Builds a fresh list on each call from the dictionary keys, with "Auto" inserted at index
        /// 0 so it heads the list; ConvertFromAString maps that entry to null.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var standardValues = DefaultTickLengthProviders.Keys.ToList();
            standardValues.Insert(0, "Auto");


            return new StandardValuesCollection(standardValues);
        }

        #endregion

        #region Implementation

        private ITickProvider ConvertFromAString(string value)
        {
            // Compared invariantly and ignoring case, so "AUTO" and "auto" both yield null, the
            // only input that returns no provider.
            if (string.Equals("auto", value, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }


            // Kept when the text after the digits matches no case below, e.g. "15MIN" or "15 min",
            // because the switch compares the unit case- and space-sensitively.
            DateTimeInterval interval = new DateTimeInterval(1, 0, 0, 0);
            // The leading digits end up in parts[0]: "15min" splits into "15" and "". A null value
            // throws ArgumentNullException here.
            var parts = Regex.Split(value, @"\D+");

            if (parts.Count() > 0)
            {
                var newValue = parts[0];


                int i = 0;
                // A failed parse leaves i at 0: "min" gives an empty parts[0] and so a zero-length
                // interval, and digits too large for int, such as "99999999999h", also give 0.
                int.TryParse(parts[0], out i);

                // Everything after the leading digits is the unit, so "15min" yields "min"; text
                // with no leading digits keeps its whole value here.
                var unitKeyword = value.Substring(newValue.Length);

                switch (unitKeyword.ToString())
                {
                    case "min":
                    case "minute":
                    case "minutes":
                        interval = new DateTimeInterval(i, 0, 0, 0, 0);
                        break;

                    case "h":
                    case "hour":
                    case "hours":
                        interval = new DateTimeInterval(i, 0, 0, 0);
                        break;

                    case "d":
                    case "day":
                    case "days":
                        interval = new DateTimeInterval(0, i, 0, 0);
                        break;

                    case "w":
                    case "week":
                    case "weeks":
                        interval = new DateTimeInterval(0, 0, 0, i);
                        break;

                    // A bare "m" selects the month slot, not minutes; only "min", "minute" and
                    // "minutes" reach the minute case.
                    case "m":
                    case "month":
                    case "months":
                        interval = new DateTimeInterval(0, 0, i, 0);
                        break;

                    // Years reuse the month slot scaled by 12: "2y" builds an interval with 24 in
                    // that slot.
                    case "y":
                    case "year":
                    case "years":
                        interval = new DateTimeInterval(0, 0, 12 * i, 0);
                        break;

                    default:
                        break;
                }
            }

            return new FixedTickProvider(interval); 
        }

        #endregion
    }
}
