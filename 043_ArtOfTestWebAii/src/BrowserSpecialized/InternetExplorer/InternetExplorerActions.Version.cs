// InternetExplorerActions.MajorVersion is declared in no file of the first commit: written from its callers (the design
// recorders and the remote recorder loaded into IE, which treat IE 9 and later apart).
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer
{
    public partial class InternetExplorerActions
    {
        /// <summary>
        /// The major version of the installed Internet Explorer, the first part of its registered Version
        /// (RegistryConstants.GetIEVersion); 0 when IE is not installed or its version can't be read.
        /// </summary>
        public static int MajorVersion
        {
            get
            {
                string version = RegistryConstants.GetIEVersion();
                int major;
                return !string.IsNullOrEmpty(version) && int.TryParse(version.Split('.')[0], out major) ? major : 0;
            }
        }
    }
}
