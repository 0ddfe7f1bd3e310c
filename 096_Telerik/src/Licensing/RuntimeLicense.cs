namespace Telerik.Licensing
{
    /// <summary>
    /// Behaves exactly like DesignTimeLicense; only the type differs. LicenseFactory returns it for
    /// a RuntimeKey.
    /// </summary>
    internal class RuntimeLicense : DesignTimeLicense
    {        
        internal RuntimeLicense(ILicenseKey key)
            : base(key)
        {         
        }

        // FACTORY METHODS //
        internal static RuntimeLicense CreateRuntimeLicense(ILicenseKey key)
        {
            return new RuntimeLicense(key);
        }
    }
}
