/*
 * Keeps a static registry of WCF callback channels for each event interface, keyed by session id.
 * Subscription services derive from it so clients can Subscribe and Unsubscribe their own session,
 * and publishing services read the same registry through GetSubscribers. Every access to the
 * dictionary is serialized by locking on the closed generic type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    abstract class SubscriptionManager<T> where T : class
    {
        /// <summary>
        /// The field is static in a generic class, so there is one store per T, shared by every
        /// instance of the subclasses for that T.
        /// </summary>
        private static Dictionary<string, T> subscribersStore = new Dictionary<string, T>();

        internal static IEnumerable<KeyValuePair<string, T>> GetSubscribers()
        {
            lock (typeof(SubscriptionManager<T>))
            {
                return new ReadOnlyCollection<KeyValuePair<string, T>>(subscribersStore.ToList());
            }
        }

        internal static void AddSubscriber(string sessionId, T subscriber)
        {
            lock (typeof(SubscriptionManager<T>))
            {
                // Dictionary.Add throws ArgumentException if the session is already subscribed,
                // for example on a second Subscribe call in the same session.
                subscribersStore.Add(sessionId, subscriber);

                Trace.WriteLine(string.Format("Added subscriber: session: {0}, subscriber type: {1}", sessionId, subscriber.GetType().ToString()));
            }
        }

        internal static bool RemoveSubscriber(string sessionId)
        {
            lock (typeof(SubscriptionManager<T>))
            {
                bool result = subscribersStore.Remove(sessionId);
                if (result)
                {
                    Trace.WriteLine(string.Format("Removed subscriber: session: {0}", sessionId));
                }

                return result;
            }
        }

        public void KeepAlive()
        {
            // KeepAlive and Ping only log the session id and change no state.
            string sessionId = OperationContext.Current.Channel.SessionId;
            Trace.WriteLine(string.Format("Keep alive: session: {0}", sessionId));
        }

        public void Ping()
        {
            string sessionId = OperationContext.Current.Channel.SessionId;
            Trace.WriteLine(string.Format("Ping: session: {0}", sessionId));
        }

        public void Subscribe()
        {
            // Monitor locks are reentrant, so AddSubscriber can take this lock again on the same
            // thread.
            lock (typeof(SubscriptionManager<T>))
            {
                string sessionId = OperationContext.Current.Channel.SessionId;
                var subscriber = OperationContext.Current.GetCallbackChannel<T>();

                AddSubscriber(sessionId, subscriber);
            }
        }

        public void Unsubscribe()
        {
            lock (typeof(SubscriptionManager<T>))
            {
                RemoveSubscriber(OperationContext.Current.Channel.SessionId);
            }
        }
    }
}
