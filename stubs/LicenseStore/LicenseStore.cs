// Stands in for the licence-store runtime (Microsoft.Licensing): the members DeactivateLicense calls.
// A store is a folder, <local application data>/LicenseStore/<product id>/<store type>/, holding one
// "<name>.lic" file per installed licence with "ActivationKey=..." and "IssueDate=..." lines
// (IssueDate in round-trip "o" format). Uninstalling a licence deletes its file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.Licensing
{
    public enum LicenseStoreType
    {
        User,
        Machine
    }

    public interface ILicense
    {
        string ActivationKey { get; }

        DateTime IssueDate { get; }

        void Uninstall();
    }

    public interface ILicenseStore
    {
        LicenseStoreType StoreType { get; }

        IEnumerable<ILicense> InstalledLicenses { get; }

        void ConfigurePermissions();
    }

    public class SLMRuntime
    {
        public SLMRuntime(string productId)
        {
            this.LicenseStores = new LicenseStoreCollection(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LicenseStore", productId));
        }

        public LicenseStoreCollection LicenseStores { get; private set; }
    }

    public class LicenseStoreCollection
    {
        private readonly string folder;

        internal LicenseStoreCollection(string folder)
        {
            this.folder = folder;
        }

        public IEnumerable<ILicenseStore> GetLicenseStores(LicenseStoreType storeType)
        {
            string storeFolder = Path.Combine(this.folder, storeType.ToString());
            return Directory.Exists(storeFolder)
                ? new ILicenseStore[] { new FolderLicenseStore(storeType, storeFolder) }
                : new ILicenseStore[0];
        }
    }

    internal sealed class FolderLicenseStore : ILicenseStore
    {
        private readonly string folder;

        public FolderLicenseStore(LicenseStoreType storeType, string folder)
        {
            this.StoreType = storeType;
            this.folder = folder;
        }

        public LicenseStoreType StoreType { get; private set; }

        // The list is read once, so licences can be uninstalled while it is walked.
        public IEnumerable<ILicense> InstalledLicenses
        {
            get { return Directory.GetFiles(this.folder, "*.lic").OrderBy(f => f, StringComparer.Ordinal).Select(f => (ILicense)new FileLicense(f)).ToList(); }
        }

        // The store must be writable by the current user before licences can be removed from it.
        public void ConfigurePermissions()
        {
            var info = new DirectoryInfo(this.folder);
            if ((info.Attributes & FileAttributes.ReadOnly) != 0)
            {
                info.Attributes &= ~FileAttributes.ReadOnly;
            }
        }
    }

    internal sealed class FileLicense : ILicense
    {
        private readonly string file;

        public FileLicense(string file)
        {
            this.file = file;
            var values = File.ReadAllLines(file)
                .Where(line => line.Contains("="))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
            this.ActivationKey = values["ActivationKey"];
            this.IssueDate = DateTime.Parse(values["IssueDate"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public string ActivationKey { get; private set; }

        public DateTime IssueDate { get; private set; }

        public void Uninstall()
        {
            File.Delete(this.file);
        }
    }
}
