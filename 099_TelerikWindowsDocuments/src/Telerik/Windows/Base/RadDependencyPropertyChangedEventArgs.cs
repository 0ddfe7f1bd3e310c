/*
 * Passes the changed property, its old value or UnsetValue on first set, and the new value.
 */
namespace Telerik.Windows.Base
{
    public struct RadDependencyPropertyChangedEventArgs
    {
        public object NewValue { get; internal set; }

        public object OldValue { get; internal set; }

        public RadDependencyProperty Property { get; internal set; }
    }
}
