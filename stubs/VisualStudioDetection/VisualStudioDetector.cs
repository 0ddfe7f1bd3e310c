// Stands in for Telerik.VisualStudio.Detection (VisualStudioDetector, IVisualStudioInfo) of the maker's
// Visual Studio detection library: the installed Visual Studio instances (2017 and later), read through
// the setup configuration query API that Visual Studio's installer registers. Where that API is not
// registered (no Visual Studio, or not Windows) the query throws, as it does for the library's callers.
using System.Collections.Generic;
using Microsoft.VisualStudio.Setup.Configuration;

namespace Telerik.VisualStudio.Detection
{
    /// <summary>One installed Visual Studio instance.</summary>
    public interface IVisualStudioInfo
    {
        /// <summary>The four-part version, for example "16.11.31729.503".</summary>
        string InstallationVersion { get; }

        /// <summary>The root folder of the instance.</summary>
        string InstallationPath { get; }
    }

    public class VisualStudioDetector
    {
        private class VisualStudioInfo : IVisualStudioInfo
        {
            public string InstallationVersion { get; set; }

            public string InstallationPath { get; set; }
        }

        /// <summary>Every instance the setup API knows, in the order it reports them.</summary>
        public IEnumerable<IVisualStudioInfo> GetVisualStudioInfos()
        {
            var infos = new List<IVisualStudioInfo>();
            IEnumSetupInstances instances = new SetupConfiguration().EnumAllInstances();
            var buffer = new ISetupInstance[1];
            int fetched;
            while (true)
            {
                instances.Next(1, buffer, out fetched);
                if (fetched == 0)
                {
                    break;
                }
                infos.Add(new VisualStudioInfo
                {
                    InstallationVersion = buffer[0].GetInstallationVersion(),
                    InstallationPath = buffer[0].GetInstallationPath()
                });
            }
            return infos;
        }
    }
}
