using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using Telerik.JustMock.Configuration.Elevation;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// "Massages" the Visual Studio test discovery engine by linking the IntelliTrace profiler server into its directories.
    /// </summary>
    internal class DiscoveryEngineMassager : IChainedProfiler
    {
        private readonly CustomChainedProfiler config;
        private Dictionary<string, string> links;

        public DiscoveryEngineMassager(CustomChainedProfiler config)
        {
            this.config = config;
        }

        public bool IsLinked
        {
            get
            {
                // Requires at least one link, and every link file must exist. When no IDE
                // directory is found the map is empty, so this always reads false.
                return this.Links.Count > 0 && this.Links.All(kvp => File.Exists(kvp.Key));
            }

            set
            {
                if (value)
                {
                    this.Link();
                }
                else
                {
                    this.Unlink();
                }
            }
        }

        public bool IsInstalled
        {
            get
            {
                // Installation follows the 32-bit engine entry only.
                return this.IntelliTrace32.IsInstalled;
            }
        }

        private Dictionary<string, string> Links
        {
            get
            {
                // Built once per instance. Later registry or directory changes are not seen.
                if (this.links == null)
                {
                    var pairs = new Dictionary<string, string>();
                    var devenvDir = this.DevEnvDirectory;
                    if (devenvDir != null)
                    {
                        // Each key is a target directory, and each value is the engine DLL to link
                        // into it.
                        pairs.Add(devenvDir, this.IntelliTrace32.OriginalServerDll);
                        var commonExt = Path.Combine(devenvDir, @"CommonExtensions\Microsoft\TestWindow");
                        pairs.Add(commonExt, this.IntelliTrace32.OriginalServerDll);
                        if (this.IntelliTrace64.IsInstalled)
                        {
                            pairs.Add(Path.Combine(commonExt, "x64"), this.IntelliTrace64.OriginalServerDll);
                        }
                    }

                    // target in devenv or test Common7\CommonExtensions\Microsoft\TestWindow
                    this.links = pairs.ToDictionary(kvp => Path.Combine(kvp.Key, Path.GetFileName(kvp.Value)), kvp => kvp.Value);
                }

                return this.links;
            }
        }

        private void Unlink()
        {
            foreach (var link in this.Links.Keys)
            {
                try
                {
                    // Failures are ignored, so one missing or locked link does not stop removal of
                    // the others.
                    JustMockElevatedServiceLocator.Instance.DeleteFile(link);
                }
                catch
                {
                }
            }
        }

        private void Link()
        {
            // Existing links are removed first, so a link can be recreated over a stale one.
            this.Unlink();

            foreach (var kvp in this.Links)
            {
                // create in location and target already taken care of by make, but let's make sure
                JustMockElevatedServiceLocator.Instance.CreateDirectory(Path.GetDirectoryName(kvp.Key));

                JustMockElevatedServiceLocator.Instance.CreateSymbolicLink(kvp.Key, kvp.Value);
            }
        }

        private Dictionary<string, string> Params
        {
            get
            {
                // "32=A; 64=B" gives {"32":"A","64":"B"}. Empty entries are skipped, and an entry
                // without '=' maps to "". A repeated key throws.
                return this.config.Parameter.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('=')).ToDictionary(ss => ss[0].Trim(), ss => ss.Length > 1 ? ss[1].Trim() : "");
            }
        }

        private ComServerRegistrationHijacker IntelliTrace32
        {
            get
            {
                // Parameter must contain "32" and "64" entries naming keys in
                // ComRegistrationHijackedProfilers. A missing entry throws KeyNotFoundException.
                return JustMockConfiguration.GetConfiguration().ComRegistrationHijackedProfilers[this.Params["32"]];
            }
        }

        private ComServerRegistrationHijacker IntelliTrace64
        {
            get
            {
                return JustMockConfiguration.GetConfiguration().ComRegistrationHijackedProfilers[this.Params["64"]];
            }
        }

        private string DevEnvDirectory
        {
            get
            {
                // If the engine path has no "IDE" ancestor, the path is built from Studio and
                // Edition instead.
                return this.GetDevEnvironmentDir() ?? this.GetDevEnvironmentDirFor();
            }
        }

        private string GetDevEnvironmentDir()
        {
            // no other way to get to the dev env dir other than through the IntelliTrace engine's DLL path
            var path = this.IntelliTrace32.OriginalServerDll;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // closest path to the engine's dll is the "Remote Debugger\x86" directory, walk upwards
            string ret = null;
            // Walks up until GetDirectoryName returns null at the root. The name comparison is
            // case-sensitive.
            while (path != null)
            {
                if (Path.GetFileName(path) == "IDE")
                {
                    ret = path;
                    break;
                }

                path = Path.GetDirectoryName(path);
            }

            return ret;
        }

        private string GetDevEnvironmentDirFor()
        {
            var path = this.IntelliTrace32.OriginalServerDll;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            string ret = null;
            while (path != null)
            {
                if (Path.GetFileName(path) == "Shared")
                {
                    // For example, "R\Shared\x\e.dll" gives "R\{Studio}\{Edition}\Common7\IDE".
                    ret = Path.Combine(Path.GetDirectoryName(path), string.Format(@"{0}\{1}\Common7\IDE", this.config.Studio, this.config.Edition));
                    break;
                }

                path = Path.GetDirectoryName(path);
            }

            // Directory.Exists(null) is false, so a path with no "Shared" ancestor also yields
            // null.
            if (!Directory.Exists(ret))
            {
                return null;
            }

            return ret;
        }
    }
}
