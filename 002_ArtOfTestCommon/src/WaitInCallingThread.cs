/*
 * Polls a predicate on the calling thread until it returns true or the allowed number of attempts
 * runs out, and returns whether it succeeded.
 */
using System;
using System.Threading;

namespace ArtOfTest.Common
{
    class WaitInCallingThread
    {
        public bool For<T>(Predicate<T> predicate, T target, int timeout, int checkInterval, bool ignoreExceptions)
        {
            // The attempt count is timeout / checkInterval, so checkInterval must be non-zero. For
            // example, 1000 and 250 give 4 checks, each followed by a 250 ms sleep. The do-while
            // still checks once when timeout is smaller than checkInterval.
            int numIter = timeout / checkInterval;
            int i = 0;
            do
            {
                try
                {
                    if (predicate(target)) return true;
                }
                catch (Exception e)
                {
                    // When ignoreExceptions is set, a predicate that throws counts as one failed
                    // attempt.
                    if (!ignoreExceptions)
                        throw new Exception("Exception thrown while waiting on condition to be met", e);
                }
                finally
                {
                    i++;
                }

                Thread.Sleep(checkInterval);
                System.Threading.Thread.Sleep(0);

            } while (i < numIter);

            return false;
        }
    }
}
