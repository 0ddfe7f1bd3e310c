namespace Telerik.Licensing
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A license key text and whether it is valid.
    /// </summary>
    internal interface ILicenseKey
    {
        string Key { get; set; }

        bool IsValid();
    }

    /// <summary>
    /// A license that carries a key text.
    /// </summary>
    internal interface ISerialKeyLicense
    {
        string LicenseKey { get; }
    }

    /// <summary>
    /// The arguments of a LicenseProvider.GetLicense call.
    /// </summary>
    internal interface ILicenseContextData
    {
        LicenseContext Context { get; set; }

        Type Type { get; set; }

        bool AllowExceptions { get; set; }
    }
}
