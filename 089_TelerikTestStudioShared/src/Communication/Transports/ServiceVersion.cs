using System;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// A service's four part version as it travels between the services and their clients.
    /// </summary>
    public class ServiceVersion : IServiceVersion
    {
        public ServiceVersion()
        {
        }

        public ServiceVersion(Version version)
        {
            Major = version.Major;
            Minor = version.Minor;
            Build = version.Build;
            Revision = version.Revision;
        }

        public int Build { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Revision { get; set; }

        public override string ToString()
        {
            return $"{Major}.{Minor}.{Build}.{Revision}";
        }
    }
}
