namespace Telerik.Windows.Controls.Licensing.LicenseTracker.CallHomeHelper
{
    using System;
    using System.Diagnostics;
    using System.IO;    

    /// <summary>
    /// Reports the major and minor product version of msenv.dll in the application base directory,
    /// or null when the file is absent.
    /// </summary>
    internal static class VisualStudioHelper
    {
        private static string visualStudioVersion;
        private static bool establishedVersion;

        internal static string Version
        {
            get
            {
                // The lookup runs once. A missing or unparsable result stays null for the rest of
                // the AppDomain's life.
                if (!establishedVersion)
                {
                    establishedVersion = true;

                    var currentDomainBaseDirecory = AppDomain.CurrentDomain.BaseDirectory;
                    var dteFileName = Path.Combine(currentDomainBaseDirecory, "msenv.dll");

                    if (File.Exists(dteFileName))
                    {
                        try
                        {
                            System.Version version;
                            var versionInfo = FileVersionInfo.GetVersionInfo(dteFileName);

                            if (System.Version.TryParse(versionInfo.ProductVersion, out version))
                            {
                                // Only major and minor are kept, e.g. product version
                                // "15.4.27004.2002" gives "15.4".
                                visualStudioVersion = string.Format("{0}.{1}", version.Major, version.Minor);
                            }
                        }
                        catch (Exception)
                        {
                            // Ignore
                        }
                    }
                }

                return visualStudioVersion;
            }
        }
    }
}
