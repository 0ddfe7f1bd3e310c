using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.MarkupExtensions
{
    /// <summary>
    /// An element whose theme style carries a part's resources: it takes its default style key when it is created,
    /// and a subclass names the key of its own style.
    /// </summary>
    public class ResourceProvider : Control
    {
        public ResourceProvider()
        {
            this.SetDefaultStyleKey();
        }

        /// <summary>
        /// Sets the default style key.
        /// </summary>
        protected virtual void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, this.GetType());
        }
    }
}
