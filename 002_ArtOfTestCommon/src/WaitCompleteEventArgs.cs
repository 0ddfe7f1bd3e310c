namespace ArtOfTest.Common
{
    using System;

    /// <summary>
    /// Provides the data for the wait completed event.
    /// </summary>
    public class WaitCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor; there is no setter.
        /// </summary>
        private WaitResult _waitResult;
        /// <summary>
        /// Allows the wait complete operation to hold different types of results such as Cancel, Conditionet, etc..
        /// </summary>
        public WaitCompleteEventArgs(WaitResult waitResult)
        {
            _waitResult = waitResult;
        }

        /// <summary>
        /// Gets the wait result to return
        /// </summary>
        public WaitResult WaitResult
        {
            get { return _waitResult; }
        }
    }
}
