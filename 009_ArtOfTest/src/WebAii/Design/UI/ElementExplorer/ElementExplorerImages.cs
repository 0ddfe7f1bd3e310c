/*
 * Integer constants 0 to 10, one per element explorer image kind, from AllPages to WpfApp.
 */
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    public class ElementExplorerImages
    {
        /// <summary>
        /// These are public const, so their values are copied into calling code at compile time;
        /// renumbering needs callers rebuilt.
        /// </summary>
        public const int AllPages = 0;
        public const int Page = 1;
        public const int Frame = 2;
        public const int Region = 3;
        public const int Element = 4;
        public const int InvalidElement = 5;
        public const int ValidElement = 6;
        public const int HighlightArrow = 7;
        public const int Silverlight = 8;
        public const int WpfWindow = 9;
        public const int WpfApp = 10;
    }
}
