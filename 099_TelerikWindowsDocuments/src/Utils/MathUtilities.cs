using System.Text;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Number formatting for list numbers and field results.
    /// </summary>
    internal static class MathUtilities
    {
        private static readonly int[] RomanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        private static readonly string[] RomanDigits = { "m", "cm", "d", "cd", "c", "xc", "l", "xl", "x", "ix", "v", "iv", "i" };

        /// <summary>
        /// The number in lower-case roman numerals (4 is "iv", 1999 "mcmxcix"); callers upper-case it where they need
        /// to. Zero and negative numbers give an empty string.
        /// </summary>
        public static string IntegerToRomanString(int number)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < RomanValues.Length; i++)
            {
                while (number >= RomanValues[i])
                {
                    result.Append(RomanDigits[i]);
                    number -= RomanValues[i];
                }
            }

            return result.ToString();
        }
    }
}
