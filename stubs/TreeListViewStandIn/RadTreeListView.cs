// Stands in for Telerik.Windows.Controls.RadTreeListView (part 060, Telerik.Windows.Controls.GridView) until the
// grid joins the build: the design model's ITestExplorerView names the type and nothing in the build calls it.
// When 060 builds RadTreeListView, drop this project and reference 060 instead.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTreeListView : Control
    {
    }
}
