/*
 * Lets an event source call back into an object without keeping it alive. The object is held
 * through a WeakReference, and the callback must be a static method that receives the object as
 * its first argument. Handler is the method attached to the event, and it does nothing once the
 * object has been collected.
 */
using System;

namespace Telerik.Windows.Documents.Utils
{
    internal class WeakEventHandler<TInstance, TEventArgs> where TEventArgs : EventArgs
    {
        private Action<TInstance, object, TEventArgs> onEventAction;
        private readonly WeakReference targetReference;

        public Action<TInstance, object, TEventArgs> OnEventAction
        {
            get { return onEventAction; }
            set
            {
                // An instance method's delegate would hold a strong reference to its own target,
                // so only static methods or null are accepted.
                if (value != null && !value.Method.IsStatic)
                {
                    throw new ArgumentException("OnEventAction method must be static otherwise the event WeakEventHandler class does not prevent memory leaks.");
                }

                onEventAction = value;
            }
        }

        public WeakEventHandler(TInstance target, Action<TInstance, object, TEventArgs> action)
        {
            // The true argument tracks resurrection, so the target can still be reached while it
            // is being finalized.
            this.targetReference = new WeakReference(target, true);
            this.OnEventAction = action;
        }

        public void Handler(object sender, TEventArgs e)
        {
            var target = (TInstance)targetReference.Target;
            // A collected target or a cleared action makes the event a no-op rather than an error.
            if (target != null && OnEventAction != null)
            {
                OnEventAction(target, sender, e);
            }
        }
    }
}
