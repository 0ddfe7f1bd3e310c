/*
 * Uninstalls each license in the runtime's user license stores and asks the license web service to
 * deactivate it by activation key and issue date. A failed service call is logged to the event log
 * and the loop moves on, while any other failure is logged and ends the run.
 */
using System;
using System.ServiceModel;
using Microsoft.Licensing;
using DeactivateLicense.LicenseReference;
using System.Xml.Serialization;
using System.Diagnostics;

namespace DeactivateLicense
{
    class Program
    {
        public const string slpid = "0bae4";

        static void Main(string[] args)
        {
            try
            {
                SLMRuntime runtime = new SLMRuntime(slpid);
                foreach (ILicenseStore store in runtime.LicenseStores.GetLicenseStores(LicenseStoreType.User))
                {
                    store.ConfigurePermissions();
                    foreach (ILicense license in store.InstalledLicenses)
                    {
                        // Local removal comes first, so a failed deactivation call still leaves
                        // the license uninstalled.
                        license.Uninstall();

                        try
                        {
                            LicenseSoapClient service = new LicenseSoapClient();
                            // The returned result string is ignored.
                            service.DeactivateLicense(license.ActivationKey, license.IssueDate);
                        }
                        catch (Exception ex)
                        {
                            EventLog.WriteEntry("Automation Design Canvas", ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Automation Design Canvas", ex.ToString());
            }
        }
    }
}
