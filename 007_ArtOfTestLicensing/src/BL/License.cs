using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace ArtOfTest.Licensing
{
    /// <summary>
    /// The machine's licence facts: its serial, the licence kept once an activation succeeded, the
    /// offline activation request, and the install of a licence file the vendor issued.
    /// </summary>
    internal static class License
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize,
            out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer, int fileSystemNameSize);

        /// <summary>
        /// The machine id sent to the servers: the serial number of the given drive's volume, as
        /// eight hex digits. Where the system has no drive letters (Mono on Unix, drive "/"), the
        /// system's machine id stands for the volume serial.
        /// </summary>
        internal static string GetSerial(string drive)
        {
            try
            {
                uint serial, maxLength, flags;
                if (GetVolumeInformation(drive + @":\", null, 0, out serial, out maxLength, out flags, null, 0))
                    return serial.ToString("X8");
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            string machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(drive + machineId));
                return BitConverter.ToUInt32(hash, 0).ToString("X8");
            }
        }

        /// <summary>
        /// Folder of the licences this machine holds, one file per activation key.
        /// </summary>
        internal static string LicenseFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ArtOfTest", "Licensing"); }
        }

        /// <summary>
        /// Keeps the activation that the activation service granted: its id and key, for this
        /// machine.
        /// </summary>
        internal static void Activate(ActivationResult results)
        {
            Directory.CreateDirectory(LicenseFolder);
            File.WriteAllLines(Path.Combine(LicenseFolder, results.ActivationKey + ".lic"), new string[]
            {
                "ActivationID=" + results.ActivationID,
                "ActivationKey=" + results.ActivationKey,
                "MachineID=" + GetSerial((Environment.SystemDirectory + Path.DirectorySeparatorChar)[0].ToString())
            });
        }

        /// <summary>
        /// The request a user sends to the vendor when this machine can't reach the activation
        /// service: machine id, activation key and product, base64 encoded so it survives mail.
        /// </summary>
        internal static string GenerateOfflineActivationRequest(string machineId, string activationKey, int productId)
        {
            string request = string.Format("<ActivationRequest MachineID=\"{0}\" ActivationKey=\"{1}\" ProductID=\"{2}\" />",
                System.Security.SecurityElement.Escape(machineId), System.Security.SecurityElement.Escape(activationKey), productId);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(request));
        }

        /// <summary>
        /// Installs a licence file that the vendor issued for an offline activation request. The file
        /// is signed XML and must verify against the vendor's licence signing key
        /// (Properties.Resources.LicenseSigningKey) and name this machine and product. The vendor's
        /// key is not part of this source and none is made here, so with an empty key no file
        /// verifies.
        /// </summary>
        internal static bool InstallLicenseFile(string path, int productId, out string error)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                error = "Please select an existing license file.";
                return false;
            }

            XmlDocument license = new XmlDocument();
            license.PreserveWhitespace = true;
            try
            {
                license.Load(path);
            }
            catch (XmlException)
            {
                error = "The selected file is not a license file.";
                return false;
            }

            XmlNodeList signatures = license.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1 || string.IsNullOrEmpty(Properties.Resources.LicenseSigningKey))
            {
                error = "The license file could not be verified.";
                return false;
            }

            using (RSA key = RSA.Create())
            {
                key.FromXmlString(Properties.Resources.LicenseSigningKey);
                SignedXml signed = new SignedXml(license);
                signed.LoadXml((XmlElement)signatures[0]);
                if (!signed.CheckSignature(key))
                {
                    error = "The license file could not be verified.";
                    return false;
                }
            }

            XmlElement root = license.DocumentElement;
            if (root.GetAttribute("MachineID") != GetSerial((Environment.SystemDirectory + Path.DirectorySeparatorChar)[0].ToString())
                || root.GetAttribute("ProductID") != productId.ToString())
            {
                error = "The license file was issued for another machine or product.";
                return false;
            }

            Directory.CreateDirectory(LicenseFolder);
            File.Copy(path, Path.Combine(LicenseFolder, root.GetAttribute("ActivationKey") + ".lic"), true);
            error = string.Empty;
            return true;
        }
    }
}
