namespace Telerik.Licensing
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Carries the arguments of a LicenseProvider.GetLicense call to LicenseContextManager.
    /// AllowExceptions is the caller's flag, passed along unchanged.
    /// </summary>
    internal class LicenseContextData : ILicenseContextData
    {        
        public LicenseContextData(LicenseContext context, Type type, bool allowExceptions)
        {
            this.Context = context;
            this.Type = type;
            this.AllowExceptions = allowExceptions;
        }

        public LicenseContext Context
        {
            get;
            set;
        }

        public Type Type
        {
            get;
            set;
        }

        public bool AllowExceptions
        {
            get;
            set;
        }
    }
}
