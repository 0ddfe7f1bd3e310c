/*
 * Carries the WaitResult of a finished wait to WaitCompleted handlers.
 */
using System;

namespace ArtOfTest.Common
{
    public class WaitCompleteEventArgs : EventArgs
    {
        private WaitResult _waitResult;

        public WaitCompleteEventArgs(WaitResult waitResult)
        {
            _waitResult = waitResult;
        }

        public WaitResult WaitResult { get { return _waitResult; } }
    }
}
