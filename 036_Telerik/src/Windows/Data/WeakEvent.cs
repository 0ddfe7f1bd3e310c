using System;
using System.Reflection;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Receives an event through a weak subscription.
    /// </summary>
    public interface IWeakEventListener<in TArgs>
    {
        void ReceiveWeakEvent(object sender, TArgs args);
    }

    /// <summary>
    /// Subscriptions that do not keep the listener alive: the source holds only a forwarder, which
    /// reaches the listener through a weak reference and drops itself once the listener is gone.
    /// </summary>
    public static class WeakEvent
    {
        public static WeakEventToken<TArgs> Subscribe<TSource, TArgs>(string eventName, TSource source, IWeakEventListener<TArgs> listener)
        {
            EventInfo eventInfo = typeof(TSource).GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (eventInfo == null)
            {
                throw new ArgumentException(string.Format("{0} has no event {1}.", typeof(TSource), eventName), "eventName");
            }

            return new WeakEventToken<TArgs>(source, eventInfo, listener);
        }

        /// <summary>
        /// A weak subscription; <see cref="Unsubscribe"/> ends it.
        /// </summary>
        public sealed class WeakEventToken<TArgs>
        {
            private readonly WeakReference listener;
            private object source;
            private EventInfo eventInfo;
            private Delegate handler;

            internal WeakEventToken(object source, EventInfo eventInfo, IWeakEventListener<TArgs> listener)
            {
                this.source = source;
                this.eventInfo = eventInfo;
                this.listener = new WeakReference(listener);
                this.handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(WeakEventToken<TArgs>).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic));
                eventInfo.AddEventHandler(source, this.handler);
            }

            public void Unsubscribe()
            {
                if (this.handler != null)
                {
                    this.eventInfo.RemoveEventHandler(this.source, this.handler);
                    this.handler = null;
                    this.source = null;
                }
            }

            private void OnEvent(object sender, TArgs args)
            {
                IWeakEventListener<TArgs> target = this.listener.Target as IWeakEventListener<TArgs>;
                if (target == null)
                {
                    this.Unsubscribe();
                    return;
                }

                target.ReceiveWeakEvent(sender, args);
            }
        }
    }
}
