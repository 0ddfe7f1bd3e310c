using System.ComponentModel;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Office 2013 theme resource markup extension.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Always)]
    public sealed class Office2013ResourceExtension : ThemeResourceExtension<Office2013ResourceKey>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Office2013ResourceExtension"/> class.
        /// </summary>
        public Office2013ResourceExtension()
        {
        }
    }
}
