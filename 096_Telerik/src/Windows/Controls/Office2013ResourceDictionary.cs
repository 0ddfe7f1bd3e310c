using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Office 2013 theme resource dictionary.
    /// </summary>
    public sealed class Office2013ResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Office2013ResourceDictionary"/> class.
        /// </summary>
        public Office2013ResourceDictionary()
        {
            // Merges the shared per-thread dictionary rather than a copy, so palette changes made
            // later still reach resources looked up through this dictionary.
            this.MergedDictionaries.Add(Office2013Palette.ResourceDictionary);
        }
    }
}
