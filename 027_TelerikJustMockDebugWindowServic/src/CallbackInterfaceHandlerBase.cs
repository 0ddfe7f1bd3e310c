/*
 * Base for callback handlers that pass service callbacks on to an owner's events, calling each
 * subscriber with the owner as sender.
 */
using System;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class CallbackInterfaceHandlerBase<EventOwnerT>
    {
        public EventOwnerT EventOwner { get; set; }

        protected void InvokeEventDelegates<EventArgsT>(EventHandler<EventArgsT> e, EventArgsT args)
            where EventArgsT : EventArgs
        {
            // A null delegate means nobody subscribed, so nothing is raised.
            if (e != null)
            {
                // Each subscriber runs separately and its exception is discarded, so one failing
                // subscriber neither stops the rest nor reaches the caller of the callback.
                foreach (Delegate eventDelegate in e.GetInvocationList())
                {
                    try
                    {
                        eventDelegate.DynamicInvoke(EventOwner, args);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
