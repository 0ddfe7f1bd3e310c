using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

namespace Telerik.Windows.Controls.ScheduleView
{
    static class WeakEventHelper
    {
        /// <summary>
        /// Registers to <see cref="INotifyPropertyChanged"/> events in a manner,
        /// that will not create a strong reference from <paramref name="source"/>
        /// to the returned listener.
        /// </summary>
        /// <remarks>
        /// This can help prevent memory leaks caused by a long-lived <paramref name="source"/>
        /// object keeping <paramref name="handler"/> (or any other object)
        /// alive after it is no longer needed.
        /// </remarks>
        /// <param name="source">The object whose PropertyChanged events
        /// you want to subscribe to.</param>
        /// <param name="handler">
        /// The handler to invoke when a PropertyChanged event is received.
        /// </param>
        /// <returns>
        /// An <see cref="IDisposable"/> instance which must be disposed
        /// to unsubscribe from the <paramref name="source"/>'s events.
        /// </returns>
        public static IDisposable RegisterPropertyChangedHandler(INotifyPropertyChanged source
            , PropertyChangedEventHandler handler
            , string propertyName)
        {
            // A null source gives a null subscription, so callers must null-check before Dispose.
            if (source == null)
            {
                return null;
            }

            if (handler == null)
            {
                // A null handler fails at once rather than later, when the first event would
                // arrive.
                throw new ArgumentOutOfRangeException("handler", "The handler should not be null");
            }

            return new PropertyChangedWeakEventListener(source, handler, propertyName);
        }
        /// <summary>
        /// Same contract as RegisterPropertyChangedHandler: null source returns null, null handler
        /// throws, and the result must be disposed to unsubscribe.
        /// </summary>
        public static IDisposable RegisterCollectionChangedHandler(this INotifyCollectionChanged source
           , NotifyCollectionChangedEventHandler handler)
        {
            if (source == null)
            {
                return null;
            }

            if (handler == null)
            {
                throw new ArgumentOutOfRangeException("handler", "The handler should not be null");
            }

            return new CollectionChangedWeakEventListener(source, handler);
        }

        /// <summary>
        /// Gets a <see cref="IWeakEventListener"/> as a wrapper around a strong event handler.
        /// </summary>
        /// <remarks>
        /// Besides receiving the events, the resulting <see cref="IWeakEventListener"/> instance
        /// does NOT keep a strong reference to the <paramref name="handler"/> instance that is passed.
        /// The resulting <see cref="IWeakEventListener"/> instance will only keep a strong reference to that
        /// object if the <paramref name="handler"/> contains a closure (anonymous delegate).
        /// This mean that you might need to dispose the <see cref="IWeakEventListener"/> or
        /// unsubscribe from the source object's events when you no longer care about the events
        /// to release events if you pass a strong event handler that contains closures.
        /// </remarks>
        public static IWeakEventListener GetListener<T>(EventHandler<T> handler) where T : EventArgs
        {
            return new WeakEventListener<T>(handler);
        }

        /// <summary>
        /// This listener is not registered with any manager here; the caller must add and remove
        /// it.
        /// </summary>
        class WeakEventListener<T> : IWeakEventListener
            where T : EventArgs
        {
            EventHandler<T> handler;
            public WeakEventListener(EventHandler<T> handler)
            {
                this.handler = handler;
            }

            #region IWeakEventListener Members

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                // Events with other argument types are reported as unhandled by returning false.
                var args = e as T;
                if (args != null)
                {
                    this.handler(sender, args);
                    return true;
                }
                return false;
            }
            #endregion
        }

        /// <summary>
        /// The manager holds this listener weakly, but the listener holds the handler strongly, so
        /// the caller must keep the returned object alive to keep receiving events.
        /// </summary>
        sealed class CollectionChangedWeakEventListener : IWeakEventListener, IDisposable
        {
            INotifyCollectionChanged source;

            NotifyCollectionChangedEventHandler handler;

            public CollectionChangedWeakEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
            {
                this.source = source;
                this.handler = handler;

                CollectionChangedEventManager.AddListener(this.source, this);
            }
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                var args = e as NotifyCollectionChangedEventArgs;
                if (args != null)
                {
                    this.handler(sender, args);
                    return true;
                }
                return false;
            }

            public void Dispose()
            {
                // Unlike the property listener, this one keeps its source and handler after
                // Dispose.
                CollectionChangedEventManager.RemoveListener(this.source, this);
            }

        }

        sealed class PropertyChangedWeakEventListener : IWeakEventListener, IDisposable
        {
            INotifyPropertyChanged source;

            PropertyChangedEventHandler handler;

            string propertyName;

            public PropertyChangedWeakEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler, string propertyName)
            {
                this.source = source;
                this.handler = handler;
                this.propertyName = propertyName;

                // Only changes to propertyName are delivered; the event manager filters by that
                // name.
                PropertyChangedEventManager.AddListener(this.source, this, this.propertyName);
            }

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                var args = e as PropertyChangedEventArgs;
                if (args != null)
                {
                    this.handler.Invoke(sender, args);
                    return true;
                }

                return false;
            }

            public void Dispose()
            {
                PropertyChangedEventManager.RemoveListener(this.source, this, this.propertyName);
                // The references are released after unsubscribing so a disposed listener does not
                // keep the source or handler alive.
                this.source = null;
                this.handler = null;
            }
        }

    }
}
