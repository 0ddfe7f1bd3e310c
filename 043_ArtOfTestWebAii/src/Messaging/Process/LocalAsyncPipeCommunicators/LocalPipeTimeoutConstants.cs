/*
 * Holds the default pipe timeouts in milliseconds: 60000 (60 s) for a request, 5000 (5 s) for a
 * ping and 20000 (20 s) for a connect.
 */
using System;

namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    /// <summary>
    /// These are const, so the values are compiled into each caller in the assembly, and changing
    /// one needs those callers rebuilt.
    /// </summary>
    internal class LocalPipeTimeoutConstants
    {
        /// <summary>
        /// Default Timeout for a request sent over a pipe
        /// </summary>
        internal const Int32 DefaultRequestTimeoutInMiliseconds = 60000;
        
        /// <summary>
        /// Default timeout for a PING request
        /// </summary>
        internal const Int32 DefaultPingTimeoutInMiliseconds = 5000;
        
        /// <summary>
        /// Default timeout for a Extension or Secondary application to connect.
        /// </summary>
        internal const Int32 DefaultConnectTimeoutInMiliseconds = 20000;
    }
}
