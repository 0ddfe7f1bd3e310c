/*
 * Turns FindCompareType values into the English phrases shown in the UI, and turns those phrases
 * back into enum values. Convert takes either one enum value or a string array of enum member
 * names; an array comes back as an ArrayList of phrases in the same order. ConverItem and
 * ConvertBack hold the same eight phrases, so a value makes the round trip only while both
 * switches spell each phrase identically. The static property hands out one shared converter that
 * is created on first use.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    public class FindCompareTypeConverter :IValueConverter
    {
        /// <summary>
        /// Backing field for the shared converter; it stays null until
        /// FindCompareTypeConverterInstance is first read.
        /// </summary>
        static FindCompareTypeConverter instance;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is FindCompareType)
            {
                return this.ConverItem(value);
            }
            else if (value is string[])
            {
                // Array path, where each element is an enum member name: {"Contains", "Exists"}
                // becomes an ArrayList holding "contains" and "exists".
                ArrayList list = new ArrayList();
                foreach (string fc in (string[])value)
                {
                    list.Add(this.ConverItem(fc));
                }
                return list;
            }
            // Null and any other type give an empty string, not null.
            return string.Empty;
        }

        public object ConverItem(object value)
        {
            // Going through ToString and Enum.Parse lets enum values and their member names share
            // one path. A string that names no member makes Enum.Parse throw, and the match is
            // case-sensitive.
            switch ((FindCompareType)Enum.Parse(typeof(FindCompareType), value.ToString()))
            {
                case FindCompareType.Exact:
                    return "is exactly";

                case FindCompareType.Contains:
                    return "contains";

                case FindCompareType.NotContain:
                    return "does not contain";

                case FindCompareType.StartsWith:
                    return "starts with";

                case FindCompareType.EndsWith:
                    return "ends with";

                case FindCompareType.RegEx:
                    return "matches this regular expression";

                case FindCompareType.Missing:
                    return "is missing";

                case FindCompareType.Exists:
                    return "exists";
            }

            // Reached by a value that no case covers, such as a numeric enum value with no defined
            // member.
            return string.Empty;
        }

        /// <summary>
        /// An unknown phrase maps to Exact rather than failing. A null value returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // The string switch compares ordinally and case-sensitively, so the text must match
            // ConverItem's output exactly.
            switch (value.ToString())
            {
                case "is exactly":
                    {
                        return FindCompareType.Exact;
                    }
                case "contains":
                    {
                        return FindCompareType.Contains;
                    }
                case "does not contain":
                    {
                        return FindCompareType.NotContain;
                    }
                case "starts with":
                    {
                        return FindCompareType.StartsWith;     
                    }
                case "ends with":
                    {
                        return FindCompareType.EndsWith;  
                    }
                case "matches this regular expression":
                    {
                        return FindCompareType.RegEx;
                    }
                case "is missing":
                    {
                        return FindCompareType.Missing;
                    }
                case "exists":
                    {
                        return FindCompareType.Exists;
                    }
            }

            return FindCompareType.Exact;
        }

        /// <summary>
        /// Created lazily on the first read, and the same object is returned on every later read.
        /// </summary>
        public static FindCompareTypeConverter FindCompareTypeConverterInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FindCompareTypeConverter();
                }
                return instance;
            }
        }
    }
}
