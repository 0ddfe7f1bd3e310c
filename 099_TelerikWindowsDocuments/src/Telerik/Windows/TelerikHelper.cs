using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows
{
    /// <summary>
    /// Small helpers shared by the document model and its presenters.
    /// </summary>
    internal static class TelerikHelper
    {
        /// <summary>
        /// Combines the hash codes of the values in order; a null value counts as 0.
        /// </summary>
        public static int GetCombinedHashCode(params object[] values)
        {
            return GetCombinedHashCode((IEnumerable)values);
        }

        /// <summary>
        /// Combines the hash codes of the items of a sequence in order, so two sequences with
        /// equal items in the same order give the same code.
        /// </summary>
        public static int GetCombinedHashCode(IEnumerable values)
        {
            int hash = 17;
            if (values != null)
            {
                foreach (object value in values)
                {
                    hash = unchecked((hash * 31) + (value == null ? 0 : value.GetHashCode()));
                }
            }

            return hash;
        }

        /// <summary>
        /// Writes every line break ("\r\n", a lone "\r" or a lone "\n") as "\r\n".
        /// </summary>
        public static string CleanUpNewLines(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r')
                {
                    result.Append("\r\n");
                    if (i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                }
                else if (c == '\n')
                {
                    result.Append("\r\n");
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// The element that has the keyboard focus in the focus scope of <paramref name="element"/>.
        /// </summary>
        public static object GetFocusedElement(DependencyObject element)
        {
            DependencyObject scope = FocusManager.GetFocusScope(element);
            return scope == null ? Keyboard.FocusedElement : FocusManager.GetFocusedElement(scope);
        }
    }
}
