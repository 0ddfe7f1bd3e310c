// Stands in for WPF's System.Windows.Controls.ItemsControl, HeaderedItemsControl and Button (PresentationFramework) in
// tests under Mono: the IDE's web package (091's WebPkg) keeps its ribbon tab and buttons (the suite's RadRibbonTab, a
// HeaderedItemsControl, and RadRibbonButton and RadButton, Buttons) in fields, so its class needs them to load when the
// host's start loads the package; the tests build no record view, so no tab or button is made.

namespace System.Windows.Controls
{
    public class ItemsControl : Control
    {
    }

    public class HeaderedItemsControl : ItemsControl
    {
    }

    public class Button : Primitives.ButtonBase
    {
    }
}
