/*
 * Polls a predicate on the calling thread, sleeping checkInterval milliseconds between tries, and
 * returns true once it holds or false after about timeout milliseconds.
 */
using System;
using System.Threading;

namespace ArtOfTest.Common
{
    class WaitInCallingThread
    {
        public bool For<T>(Predicate<T> predicate, T target, 
            int timeout, int checkInterval, bool ignoreExceptions)
        {
            // Number of tries, rounded down; checkInterval must be non-zero. The do loop always
            // runs at least once, so timeout 1000 with interval 300 gives 3 tries and timeout 100
            // gives one.
            int numLoopsForRetries = timeout/checkInterval;
            int retryCount = 0;
            do
            {
                try
                {
                    if (predicate(target))
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    if (ignoreExceptions == false)
                        throw new Exception("Exception thrown while waiting on condition to be met", ex);
                }
                finally
                {
                    retryCount++;
                }
                Thread.Sleep(checkInterval);
                Thread.Sleep(0);
            } while (retryCount < numLoopsForRetries);

            return false;
        }
    }
}
