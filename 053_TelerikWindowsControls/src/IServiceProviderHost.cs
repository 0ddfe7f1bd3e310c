using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a type that hosts an <see cref="IServiceProvider"/> instance.
    /// </summary>
    public interface IServiceProviderHost
    {
        /// <summary>
        /// Returns this namespace's IServiceProvider, not System.IServiceProvider.
        /// </summary>
        IServiceProvider GetServiceProvider();
    }
}
