/*
 * Finds the HTTP proxy executable in the bin folder under the framework install path. It throws
 * InvalidOperationException when that path is blank and ArgumentException when the file is absent,
 * and the error text names InstallCertificateArg as the argument to run it with.
 */
using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Messaging.Http
{
    public static class HttpProxyConstants
    {
        public static string InstallCertificateArg { get { return "InstallCertificate"; } }

        public static string ExecutablePath()
        {
            if (string.IsNullOrWhiteSpace(RegistryConstants.FrameworkInstallPath))
            {
                throw new InvalidOperationException("Missing Testing Framework registry key.");
            }
            var path = Path.Combine(Path.Combine(RegistryConstants.FrameworkInstallPath, "bin"), "ArtOfTest.WebAii.HttpProxy.exe");
            if (!File.Exists(path))
            {
                // Placeholder {1} takes the path and {0} the argument, so they appear in reverse
                // order of the arguments.
                throw new ArgumentException(string.Format("Unable to find the the HttpProxy.exe with path '{1}'. Please run it manually from the command prompt with '{0}' argument.", InstallCertificateArg, path));
            } 
            return path;
        }
    }
}
