/*
 * Fetches a service through provider.GetService<T>() and throws InvalidOperationException when the
 * result is null, so callers never receive a missing service.
 */
using System;

namespace Telerik.Windows.Controls.ScheduleView
{
    static class ServiceProviderExtensions
    {
        public static T GetServiceOrThrow<T>(this IServiceProvider provider) where T : class
        {
            return provider.GetServiceOrThrow<T>("{0} is required service and should be registered.");
        }

        public static T GetServiceOrThrow<T>(this IServiceProvider provider, string message) where T : class
        {
            T service = provider.GetService<T>();
            if (service != null)
            {
                return service;
            }

            // The message is formatted with {0} as the type's short name and {1} as its full name;
            // the default message uses only {0}.
            throw new InvalidOperationException(string.Format(message, typeof(T).Name, typeof(T).FullName));
        }
    }
}
