// Stands in for WPF's System.Windows.Visibility (PresentationCore) in tests under Mono: the performance tab's view
// switch (IsViewSelectedVisibilityConverter) returns it; its tests compare the values.

namespace System.Windows
{
    public enum Visibility
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}
