using System.Linq;
using System.Windows;

namespace ArtOfTest.WebAii.Controls.Xaml.Silverlight
{
    public class FontStyleFactory
    {
        /// <summary>
        /// Return FontStyle value object from the string style value.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static FontStyle FromString(string source)
        {
            // Only "Italic" is mapped; null, "Oblique", a different casing or any other name
            // yields Normal without an error.
            switch (source)
            {
                case "Italic":
                    return FontStyles.Italic;

                case "Normal":
                default:
                    return FontStyles.Normal;
            }
        }
    }
}
