/*
 * Maps a type to one service object, keyed by the exact generic argument used when registering.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls
{
    class GeneralServiceProvider : IServiceProvider
    {
        private IDictionary<Type, object> registeredServices;

        public GeneralServiceProvider()
        {
            this.registeredServices = new Dictionary<Type, object>();
        }

        public void Register<T>(T service) where T : class
        {
            // Dictionary.Add throws ArgumentException if a service is already registered for the
            // same type.
            this.registeredServices.Add(typeof(T), service);
        }

        public bool HasService<T>() where T : class
        {
            return this.registeredServices.ContainsKey(typeof(T));
        }

        /// <summary>
        /// The lookup uses the exact typeof(T), so a service registered under a derived type is not
        /// found through its base type. Returns null when nothing is registered.
        /// </summary>
        public T GetService<T>() where T : class
        {
            if (!this.HasService<T>())
            {
                return default(T);
            }

            return this.registeredServices[typeof(T)] as T;
        }
    }
}
