using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Marks a stretch of code (using block): IsActive is true until the scope is disposed, so
    /// handlers can tell changes made from inside it.
    /// </summary>
    internal class InternalScope : IDisposable
    {
        public InternalScope()
        {
            this.IsActive = true;
        }

        public bool IsActive { get; private set; }

        public void Dispose()
        {
            this.IsActive = false;
        }
    }
}
