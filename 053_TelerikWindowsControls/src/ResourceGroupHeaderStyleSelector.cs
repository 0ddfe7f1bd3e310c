/*
 * Default resource header selector. It returns null, so callers fall back to their own
 * orientation-based styles.
 */
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public abstract class ResourceGroupHeaderStyleSelector
    {
        public virtual Style SelectResourceGroupHeaderStyle(IResource resource, GroupHeader groupHeader, System.Windows.Controls.Orientation orientation)
        {
            return null;
        }
    }
}
