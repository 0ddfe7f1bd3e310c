using System;

namespace Telerik.TestingFramework
{
    /// <summary>
    /// Returned where there is nothing to undo, so callers can always use a using block.
    /// </summary>
    public sealed class DoNothingDisposable : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
