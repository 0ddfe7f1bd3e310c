using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Margin values the schedule view starts from.
    /// </summary>
    internal static class MarginHelper
    {
        /// <summary>
        /// No margin on any side.
        /// </summary>
        public static readonly Thickness Empty = new Thickness(0);
    }
}
