using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Small helpers of the documents: enum parsing, letter numbering, style names, resource URIs, design mode.
    /// </summary>
    public static class TelerikUtils
    {
        public static bool EnumTryParse<T>(string value, out T result)
            where T : struct
        {
            return Enum.TryParse(value, out result) && Enum.IsDefined(typeof(T), result);
        }

        /// <summary>
        /// Parses <paramref name="value"/> into <paramref name="result"/>, which keeps its value when the text names no
        /// member.
        /// </summary>
        public static bool EnumTryParse<T>(string value, bool ignoreCase, ref T result)
            where T : struct
        {
            T parsed;
            if (Enum.TryParse(value, ignoreCase, out parsed) && Enum.IsDefined(typeof(T), parsed))
            {
                result = parsed;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The letter numbering of <paramref name="number"/> (from 1): a to z, then aa to zz, aaa..., lower case.
        /// </summary>
        public static string IntegerToLetterString(int number)
        {
            if (number < 1)
            {
                return string.Empty;
            }

            return new string((char)('a' + (number - 1) % 26), (number - 1) / 26 + 1);
        }

        /// <summary>
        /// The first name "Style1", "Style2"... that no style of the repository has.
        /// </summary>
        public static string GetNextStyleName(StyleCollection styleRepository)
        {
            int index = 1;
            while (styleRepository.GetValueOrNull(StripString("Style" + index), false) != null)
            {
                index++;
            }

            return "Style" + index;
        }

        /// <summary>
        /// A style name without its white space, as a style is keyed and linked.
        /// </summary>
        public static string StripString(string value)
        {
            return value == null ? null : new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        public static void Swap<T>(ref T first, ref T second)
        {
            T temp = first;
            first = second;
            second = temp;
        }

        /// <summary>
        /// A pack URI of a resource of this assembly.
        /// </summary>
        public static Uri GetResourceUri(string resourcePath)
        {
            return new Uri("/Telerik.Windows.Documents;component/" + resourcePath, UriKind.Relative);
        }

        public static bool IsInDesignMode()
        {
            return DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }
    }
}
