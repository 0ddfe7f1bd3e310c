/*
 * Hands out one shared PropertyChangingEventArgs or PropertyChangedEventArgs per property name, so
 * repeated notifications reuse a single instance. Each cache has its own lock, so callers on
 * different threads can share it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Automation.Peers;

namespace Telerik.TestingFramework
{
    public static class EventArgsCache
    {
        /// <summary>
        /// Entries are never removed, so each distinct name passed in stays cached.
        /// </summary>
        private static readonly Dictionary<string, PropertyChangingEventArgs> s_propertyChangingEventArgsCache = new Dictionary<string, PropertyChangingEventArgs>();
        private static readonly Dictionary<string, PropertyChangedEventArgs> s_propertyChangedEventArgsCache = new Dictionary<string, PropertyChangedEventArgs>();

        public static PropertyChangingEventArgs GetNotifyPropertyChangingEventArgs(string strPropertyName)
        {
            PropertyChangingEventArgs propertyChangingEventArgs;
            lock (s_propertyChangingEventArgsCache)
            {
                // A null name throws from the dictionary lookup.
                if (!s_propertyChangingEventArgsCache.TryGetValue(strPropertyName, out propertyChangingEventArgs))
                {
                    // The key and the args both use the interned string; later lookups still match
                    // by string value.
                    strPropertyName = string.Intern(strPropertyName);
                    propertyChangingEventArgs = new PropertyChangingEventArgs(strPropertyName);
                    s_propertyChangingEventArgsCache.Add(strPropertyName, propertyChangingEventArgs);
                }
            }
            return propertyChangingEventArgs;
        }

        public static PropertyChangedEventArgs GetNotifyPropertyChangedEventArgs(string strPropertyName)
        {
            PropertyChangedEventArgs propertyChangedEventArgs;
            lock (s_propertyChangedEventArgsCache)
            {
                if (!s_propertyChangedEventArgsCache.TryGetValue(strPropertyName, out propertyChangedEventArgs))
                {
                    // Interned for the same reason as in GetNotifyPropertyChangingEventArgs.
                    strPropertyName = string.Intern(strPropertyName);
                    propertyChangedEventArgs = new PropertyChangedEventArgs(strPropertyName);
                    s_propertyChangedEventArgsCache.Add(strPropertyName, propertyChangedEventArgs);
                }
            }
            return propertyChangedEventArgs;
        }
    }
}
