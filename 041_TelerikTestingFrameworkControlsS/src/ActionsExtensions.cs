/*
 * Polls the page through script until the TelerikBlazor client object (and, for the second method,
 * its _instances registry) is defined, sleeping WaitCheckInterval between checks. Both waits
 * return silently once timeout milliseconds pass, so callers carry on without knowing whether the
 * object ever appeared.
 */
using System.Diagnostics;
using System.Threading;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor
{
    public static class ActionsExtensions
    {
        public static void WaitForTelerikBlazor(this Actions actions, int timeout = 5000)
        {
            var stopWatch = Stopwatch.StartNew();
            while (stopWatch.ElapsedMilliseconds < timeout)
            {
                if (bool.Parse(actions.InvokeScript("TelerikBlazor != undefined")))
                {
                    break;
                }

                Thread.Sleep(actions.WaitCheckInterval);
            }
        }

        /// <summary>
        /// Stricter than WaitForTelerikBlazor because it also waits for _instances, which the
        /// anchored-instance lookup used by the time picker reads.
        /// </summary>
        internal static void WaitForTelerikBlazorInstances(this Actions actions, int timeout = 5000)
        {
            var stopWatch = Stopwatch.StartNew();
            while (stopWatch.ElapsedMilliseconds < timeout)
            {
                if (bool.Parse(actions.InvokeScript("TelerikBlazor != undefined && TelerikBlazor._instances != undefined")))
                {
                    break;
                }

                Thread.Sleep(actions.WaitCheckInterval);
            }
        }
    }
}
