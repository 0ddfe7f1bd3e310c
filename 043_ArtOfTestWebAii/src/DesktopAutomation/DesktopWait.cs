/*
 * Polls a condition at a fixed interval until it holds or a time limit passes, and returns whether
 * it held.
 */
using System;
using System.Diagnostics;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    static class DesktopWait
    {
        internal static bool For(Func<bool> predicate, int delay = 500, int timeout = 2500)
        {
            if (predicate == null)
            {
                throw new ArgumentException("Predicate cannot be null.");
            }

            if (delay < 0)
            {
                throw new ArgumentException("Delay must be greater than 0.");
            }

            if (timeout < delay)
            {
                throw new ArgumentException("Timeout must be greater than or equal to delay.");
            }

            Stopwatch sw = Stopwatch.StartNew();
            
            // Sleeps before each check, so the predicate runs at least once; with delay 500 and
            // timeout 2500 it is checked about five times, the last possibly just past the limit.
            do
            {
                System.Threading.Thread.Sleep(delay);

                if (predicate())
                {
                    return true;
                }
            }
            while (timeout > sw.ElapsedMilliseconds);

            return false;
        }
    }
}
