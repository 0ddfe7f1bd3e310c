/*
 * Delivers an event to the subscribers registered for an event interface. Both RiseEvent overloads
 * take a snapshot from SubscriptionManager<T> and call the given delegate on each subscriber in
 * turn inside a Task.Run task, so the calling thread does not wait. The second overload also
 * collects each subscriber's return value. A subscriber that throws a SystemException is removed
 * from the store, and any exception ends delivery and faults the returned task.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    abstract class PublishingServiceBase
    {
        protected Task RiseEvent<EventInterfaceT>(Action<EventInterfaceT> eventAction)
            where EventInterfaceT : class
        {
            return Task.Run(() =>
            {
                // GetSubscribers copies the store under its lock, so subscribers added or removed
                // while this loop runs do not affect it.
                List<System.Collections.Generic.KeyValuePair<string, EventInterfaceT>> subscribersList = SubscriptionManager<EventInterfaceT>.GetSubscribers().ToList();
                if (subscribersList != null)
                {
                    subscribersList.ForEach(subscriber =>
                    {
                        try
                        {
                            Trace.WriteLine(string.Format("Raising event action: session: {0}, subscriber: {1}", subscriber.Key, subscriber.Value.GetType()));
                            eventAction(subscriber.Value);
                        }
                        catch (System.SystemException exception)
                        {
                            Trace.WriteLine(string.Format("Filed to commuicate with subscriber, removing it: session: {0}, subsriber: {1}, message: {2}", subscriber.Key, subscriber.Value.GetType(), exception.Message));
                            // The subscriber is dropped by session id so later events skip it.
                            // Rethrowing ends ForEach, so subscribers after it in the snapshot
                            // miss this event.
                            SubscriptionManager<EventInterfaceT>.RemoveSubscriber(subscriber.Key);

                            throw;
                        }
                        catch (Exception exception)
                        {
                            // Exceptions not derived from SystemException are logged and rethrown,
                            // but the subscriber stays registered.
                            Trace.WriteLine(string.Format("Unexpected error: session: {0}, subsriber: {1}, message: {2}", subscriber.Key, subscriber.Value.GetType(), exception.Message));

                            throw;
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Works like the Action overload but returns the results in snapshot order; for example,
        /// two subscribers returning 1 and 2 give [1, 2].
        /// </summary>
        protected Task<List<ResultT>> RiseEvent<EventInterfaceT, ResultT>(Func<EventInterfaceT, ResultT> eventFunction)
            where EventInterfaceT : class
        {
            return Task.Run(() =>
            {
                var taskResult = new List<ResultT>();

                List<System.Collections.Generic.KeyValuePair<string, EventInterfaceT>> subscribersList = SubscriptionManager<EventInterfaceT>.GetSubscribers().ToList();
                if (subscribersList != null)
                {
                    subscribersList.ForEach(subscriber =>
                    {
                        try
                        {
                            Trace.WriteLine(string.Format("Raising event action: session {0}, subscriber {1}", subscriber.Key, subscriber.Value.GetType()));
                            taskResult.Add(eventFunction(subscriber.Value));
                        }
                        catch (System.SystemException exception)
                        {
                            Trace.WriteLine(string.Format("Filed to commuicate with subscriber, removing it: session: {0}, subsriber: {1}, message: {2}", subscriber.Key, subscriber.Value.GetType(), exception.Message));
                            SubscriptionManager<EventInterfaceT>.RemoveSubscriber(subscriber.Key);

                            throw;
                        }
                        catch (Exception exception)
                        {
                            Trace.WriteLine(string.Format("Unexpected error: session: {0}, subsriber: {1}, message: {2}", subscriber.Key, subscriber.Value.GetType(), exception.Message));

                            throw;
                        }
                    });
                }

                // If any subscriber threw, this line is not reached and the task faults instead of
                // returning a partial list.
                return taskResult;
            });
        }
    }
}
