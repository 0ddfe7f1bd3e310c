#region Using directives
#region Using System
using System;
using System.Windows;
#endregion Using System
#endregion Using directives

namespace System.Windows
{
    /// <summary>
    /// Defines a helper base class for weak event managers of a given source type.
    /// </summary>
    public abstract class WeakEventManager<T> : WeakEventManager where T : class
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> when the given value is null.
        /// </summary>
        protected static void CheckForNull(object source, string argumentName)
        {
            // Shared null-argument check for the static AddListener and RemoveListener methods of
            // derived managers.
            if (source == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
