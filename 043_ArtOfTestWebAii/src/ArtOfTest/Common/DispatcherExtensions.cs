/*
 * Schedules a delegate to run once on a given Dispatcher after a delay, using a one-shot
 * DispatcherTimer. Its tick handler stops and unhooks itself before the call, and exceptions from
 * the delegate go to the recording trace instead of propagating.
 */
using System;
using System.Windows.Threading;

namespace ArtOfTest.Common
{
    internal static class DispatcherExtensions
    {
        public static void DelayedBeginInvoke(this Dispatcher dispatcher, TimeSpan delay, Delegate handler, params object[] handlerParameters)
        {
            // A null dispatcher quietly schedules nothing.
            if (dispatcher == null)
            {
                return;
            }

            DispatcherTimer timer = null;

            EventHandler timerHandler = null;
            // The handler is declared first and assigned here so that it can refer to itself when
            // it unsubscribes.
            timerHandler = (sender, a) =>
            {
                timer.Stop();
                timer.Tick -= timerHandler;

                try
                {
                    handler.DynamicInvoke(handlerParameters);
                }
                catch (Exception e)
                {
                    TraceInfo.Recording.WriteLine("DelayedBeginInvoke: " + e.Message);
                }
            };

            timer = new DispatcherTimer(DispatcherPriority.Normal, dispatcher);
            timer.Interval = delay;
            timer.Tick += timerHandler;
            timer.Start();
        }
    }
}
