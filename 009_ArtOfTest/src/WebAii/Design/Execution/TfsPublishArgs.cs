using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The build-server publishing arguments of a command-line run (server, buildId, project,
    /// platform, flavor), as the runner program passes them by name.
    /// </summary>
    public class TfsPublishArgs
    {
        private Dictionary<string, string> args = new Dictionary<string, string>();

        /// <summary>
        /// Takes the publishing arguments given on the command line; names it does not know stay
        /// with the others and are not published.
        /// </summary>
        public void Load(Dictionary<string, string> publishArgs)
        {
            args = new Dictionary<string, string>(publishArgs);
        }

        /// <summary>
        /// Publishing was asked for: a server is named.
        /// </summary>
        public bool IsValid
        {
            get
            {
                string server;
                return args.TryGetValue(PublishManager.SERVER, out server) && !string.IsNullOrEmpty(server);
            }
        }

        /// <summary>
        /// The five values the publish manager needs; a missing one throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> BuildArgs()
        {
            Dictionary<string, string> publishInfo = new Dictionary<string, string>();
            foreach (string key in new[] { PublishManager.SERVER, PublishManager.BUILD_ID, PublishManager.PROJECT,
                                            PublishManager.PLATFORM, PublishManager.FLAVOR })
            {
                publishInfo.Add(key, args[key]);
            }
            return publishInfo;
        }
    }
}
