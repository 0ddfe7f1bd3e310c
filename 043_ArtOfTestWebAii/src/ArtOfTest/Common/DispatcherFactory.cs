/*
 * Starts a named background thread with the requested apartment state and runs a dispatcher loop
 * on it. The caller is blocked until that thread passes back its Dispatcher through a shared
 * variable and an AutoResetEvent.
 */
using ArtOfTest.Common;
using System;
using System.Windows.Threading;

namespace ArtOfTest.Common
{
    public static class DispatcherFactory
    {
        public static Dispatcher CreateDispatcher(string threadName, System.Threading.ApartmentState threadApartmentState)
        {
            Dispatcher retval = null;
            var dispatcherStartedEvent = new System.Threading.AutoResetEvent(false);
            var dispatcherThread = new System.Threading.Thread(() =>
            {
                // This is queued before Dispatcher.Run, so it runs once the loop starts, on the
                // new thread.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        retval = Dispatcher.CurrentDispatcher;
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.TestStudio.WriteException(ex, "testlogger");
                    }

                    // The event is set outside the try, so the caller is released even if capture
                    // fails; it then receives null.
                    dispatcherStartedEvent.Set();
                }));

                Dispatcher.Run();

            });

            dispatcherThread.Name = threadName;
            dispatcherThread.IsBackground = true;
            dispatcherThread.SetApartmentState(threadApartmentState);
            dispatcherThread.Start();
            dispatcherStartedEvent.WaitOne();
            return retval;
        }
    }
}
