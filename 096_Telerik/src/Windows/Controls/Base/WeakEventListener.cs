using System;

namespace Telerik.Windows
{
    /// <summary>
    /// Forwards an event to an instance without keeping the instance alive: the source holds this listener,
    /// the listener holds the instance weakly. Once the instance is collected, the next event detaches the
    /// listener (through <see cref="OnDetachAction"/>, which unsubscribes it).
    /// </summary>
    public class WeakEventListener<TInstance, TSource, TEventArgs> where TInstance : class
    {
        private readonly WeakReference weakInstance;

        public WeakEventListener(TInstance instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.weakInstance = new WeakReference(instance);
        }

        public Action<TInstance, TSource, TEventArgs> OnEventAction { get; set; }

        public Action<WeakEventListener<TInstance, TSource, TEventArgs>> OnDetachAction { get; set; }

        public void OnEvent(TSource source, TEventArgs eventArgs)
        {
            TInstance target = (TInstance)this.weakInstance.Target;
            if (target != null)
            {
                if (this.OnEventAction != null)
                {
                    this.OnEventAction(target, source, eventArgs);
                }
            }
            else
            {
                this.Detach();
            }
        }

        public void Detach()
        {
            if (this.OnDetachAction != null)
            {
                this.OnDetachAction(this);
                this.OnDetachAction = null;
            }
        }
    }
}
