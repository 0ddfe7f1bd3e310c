using System;
using System.Threading;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Adds and removes event handlers on a delegate field without a lock, as field-like events do.
    /// </summary>
    internal static class AtomicHelper
    {
        public static void AddEventHandler<T>(ref T field, T handler) where T : class
        {
            T current = field;
            T previous;
            do
            {
                previous = current;
                T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)handler);
                current = Interlocked.CompareExchange(ref field, combined, previous);
            }
            while (current != previous);
        }

        public static void RemoveEventHandler<T>(ref T field, T handler) where T : class
        {
            T current = field;
            T previous;
            do
            {
                previous = current;
                T removed = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)handler);
                current = Interlocked.CompareExchange(ref field, removed, previous);
            }
            while (current != previous);
        }
    }
}
