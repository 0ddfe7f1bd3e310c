using System;
using System.Security.Cryptography;
using System.Text;

namespace Telerik.Licensing
{
    /// <summary>
    /// The product's licence manager: here, the encryption of the secrets the user settings keep (passwords of
    /// the connected services), bound to the current user, and the scheduling service's licence check.
    /// </summary>
    public class LicenseManager
    {
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("Telerik.Licensing.LicenseManager");

        /// <summary>
        /// Encrypts the text for the current user and returns it as base64; null or empty text is returned as is.
        /// </summary>
        public static string EncryptString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), Entropy, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Decrypts text made by EncryptString. Text that is not base64 throws FormatException; base64 that this
        /// user did not encrypt throws CryptographicException.
        /// </summary>
        public static string DecryptString(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText))
            {
                return encryptedText;
            }
            byte[] encrypted = Convert.FromBase64String(encryptedText);
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(encrypted, Entropy, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The edition manager (in the base UI, whose view models register with it).
        /// </summary>
        public static SkuLicenseManager SkuManager
        {
            get { return SkuLicenseManager.Instnace; }
        }

        private static bool _registered;

        /// <summary>
        /// Registers the licensing in a process that the product's own program didn't start (the older IDE loads the
        /// product's package): that process looks for assemblies in its own folders only, so the product's assemblies
        /// that the licence checks and the package need are resolved from this assembly's folder. Once per process.
        /// </summary>
        public static void Register()
        {
            if (_registered)
            {
                return;
            }
            _registered = true;
            string folder = System.IO.Path.GetDirectoryName(typeof(LicenseManager).Assembly.Location);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string file = System.IO.Path.Combine(folder, new System.Reflection.AssemblyName(args.Name).Name + ".dll");
                return System.IO.File.Exists(file) ? System.Reflection.Assembly.LoadFrom(file) : null;
            };
        }

        /// <summary>
        /// Saves the user's choice of notifications about new builds, which the user settings call when they write the
        /// per-user file. No such choice is held here (there is no build feed to notify of), so there is nothing to save.
        /// </summary>
        public static void SaveBuildNotificationSettings()
        {
        }

        /// <summary>
        /// The scheduling service's licence check. The product's licence file and licence server can't be had here: this
        /// stand-in looks at no file and asks no server, and always refuses (fileNotFound set, the result false), as every
        /// licence stand-in of this repository does.
        /// </summary>
        public bool SchedulingCheckForLicense(out bool fileNotFound)
        {
            fileNotFound = true;
            return false;
        }

        /// <summary>
        /// Reports an error the views did not handle, with what the user told of it (the views give none). There is no
        /// error report service here (no host but this machine is reached), so the report goes to the trace log.
        /// </summary>
        public static void SendUnhandledException(Exception ex, string contact = "", string description = "")
        {
            ArtOfTest.Common.TraceInfo.TestStudio.ReportException(ex, string.IsNullOrEmpty(description) ? "Unhandled exception" : description);
        }

        private string _productCode;
        // Kept as object: a field of a WPF type would stop the class from loading where WPF is missing (the user
        // settings encrypt their secrets through this class).
        private object _parentWindow;

        /// <summary>
        /// Why the last ValidateLicense refused (shown to the user when the program shuts down).
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The product whose licence ValidateLicense looks for (the IDE's "TESTSTUDIO").
        /// </summary>
        public void SetPrdCode(string productCode)
        {
            _productCode = productCode;
        }

        /// <summary>
        /// The window that owns the message of ShutDownQAEdition.
        /// </summary>
        public void SetParentWindow<T>(T window)
        {
            _parentWindow = window;
        }

        /// <summary>
        /// The IDE's licence check (the main window's LmCheck). The licences the licence store holds for the product
        /// are activated by the product's licence server, which can't be had here: with none installed, or with
        /// licences installed that no server can validate, the check refuses, as every licence stand-in of this
        /// repository does.
        /// </summary>
        public bool ValidateLicense()
        {
            int installed = System.Linq.Enumerable.Count(InstalledLicenses(_productCode));
            ErrorMessage = installed == 0
                ? string.Format("No licence of {0} is installed.", _productCode)
                : string.Format("The licence of {0} could not be validated: the licence server can't be reached.", _productCode);
            WriteLine("LICENSE", ErrorMessage);
            return false;
        }

        /// <summary>
        /// The licences of the product installed in the user's licence stores, then the machine's, each with its store's
        /// kind (the licence check counts them, the licence dialog lists them).
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<Microsoft.Licensing.LicenseStoreType, Microsoft.Licensing.ILicense>> InstalledLicenses(string productCode)
        {
            foreach (Microsoft.Licensing.LicenseStoreType type in new[] { Microsoft.Licensing.LicenseStoreType.User, Microsoft.Licensing.LicenseStoreType.Machine })
            {
                foreach (Microsoft.Licensing.ILicenseStore store in new Microsoft.Licensing.SLMRuntime(productCode).LicenseStores.GetLicenseStores(type))
                {
                    foreach (Microsoft.Licensing.ILicense license in store.InstalledLicenses)
                    {
                        yield return new System.Collections.Generic.KeyValuePair<Microsoft.Licensing.LicenseStoreType, Microsoft.Licensing.ILicense>(type, license);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the product runs as a trial (the developer tool bars' code-generation check): so it does while no
        /// licence of the IDE ("TESTSTUDIO") validates, which here is always (ValidateLicense refuses).
        /// </summary>
        public static bool TrialMode
        {
            get
            {
                LicenseManager manager = new LicenseManager();
                manager.SetPrdCode("TESTSTUDIO");
                return !manager.ValidateLicense();
            }
        }

        /// <summary>
        /// Whether a trial may generate code: only under a licence of the product (the IDE's when none was set) that
        /// validates; none validates here, so code generation is refused.
        /// </summary>
        public bool CanCodeGenerate()
        {
            if (_productCode == null)
            {
                _productCode = "TESTSTUDIO";
            }
            return ValidateLicense();
        }

        /// <summary>
        /// Ends the program after a refused licence check, with the reason in a message to the user.
        /// </summary>
        public void ShutDownQAEdition()
        {
            ShutDownQAEdition("No valid licence was found.");
        }

        public void ShutDownQAEdition(string message)
        {
            WriteLine("SHUTDOWN", message);
            if (_parentWindow is System.Windows.Window)
            {
                System.Windows.MessageBox.Show((System.Windows.Window)_parentWindow, message, "Licence", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Writes a line of the licence check to the trace log.
        /// </summary>
        public void WriteLine(string category, string message)
        {
            ArtOfTest.Common.TraceInfo.TestStudio.WriteLine("{0}: {1}", category, message);
        }
    }
}
