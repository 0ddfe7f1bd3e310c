using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines common method for retrieving services.
    /// </summary>
    public interface IServiceProvider
    {
        /// <summary>
        /// Gets the specified registered service.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T GetService<T>() where T : class;

        /// <summary>
        /// Determines whether a service is registered or not.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        bool HasService<T>() where T : class;
    }
}
