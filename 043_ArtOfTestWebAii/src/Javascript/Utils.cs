using System.Globalization;
using System.Text;

namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// Helpers for writing JavaScript source.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Escapes the text for use inside a double- or single-quoted JavaScript string literal.
        /// </summary>
        public static string EscapeString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            StringBuilder escaped = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\\\"); break;
                    case '"': escaped.Append("\\\""); break;
                    case '\'': escaped.Append("\\'"); break;
                    case '\n': escaped.Append("\\n"); break;
                    case '\r': escaped.Append("\\r"); break;
                    case '\t': escaped.Append("\\t"); break;
                    case '\b': escaped.Append("\\b"); break;
                    case '\f': escaped.Append("\\f"); break;
                    case '\u2028': escaped.Append("\\u2028"); break;
                    case '\u2029': escaped.Append("\\u2029"); break;
                    default:
                        if (c < ' ')
                        {
                            escaped.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            escaped.Append(c);
                        }
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
