using System.Windows;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// An observable collection of dependency objects that can be declared in XAML and takes part
    /// in the element tree's inheritance (a freezable collection); the grid's style rules and the
    /// chart's behaviours are kept in it.
    /// </summary>
    public class DependencyObjectCollection<T> : FreezableCollection<T> where T : DependencyObject
    {
    }
}
