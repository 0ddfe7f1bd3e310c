/*
 * Holds four internal string constants used as short process names; the instance constructor is
 * empty and nothing else is stored.
 */
using ArtOfTest.Common;


namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    internal class LocalProcessShortNameConstants
    {
        public LocalProcessShortNameConstants()
        {
        }

        internal const string RemoteExecutorShortName = "executor";
        internal const string ProfilerShortName = "profiler";
        internal const string LoadControllerShortName = "controller";
        internal const string LoadAgentShortName = "agent";
    }
}
