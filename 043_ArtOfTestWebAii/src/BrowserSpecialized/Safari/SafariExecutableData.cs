/*
 * Locates the Safari executable and installs a named Safari extension into the current user's
 * profile. GetExecutableData returns the path and version from RegistryConstants.
 * EnsureExtensionIsInstalled calls InstallExtension only when MustInstallExtension reports that
 * the extension's entry or archive is missing or older than the given installation file.
 * Installation deletes matching extension folders under LocalApplicationData and replaces matching
 * entries in Extensions.plist with one fresh enabled entry. It then copies the installation file
 * in as the extension's archive.
 */
using System;
using ArtOfTest.WebAii.Core;
using System.IO;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using CE.iPhone.PList;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized.Safari
{
    /// <summary>
    /// Plain holder for the executable path and version that GetExecutableData fills in.
    /// </summary>
    internal class SafariExecutableData
    {
        internal string Path
        {
            get;
            set;
        }

        internal string Version
        {
            get;
            set;
        }
    }

    internal class SafariInstallation
    {
        internal static SafariExecutableData GetExecutableData()
        {
            return new SafariExecutableData()
            {
                Path = RegistryConstants.SafariBrowserExe,
                Version = RegistryConstants.SafariVersion
            };
        }

        /// <summary>
        /// Returns true when Extensions.plist has no matching entry, when the installed archive is
        /// missing, or when the installation file is newer than the installed archive. Returns
        /// false on any read error, or when the installation file is missing.
        /// </summary>
        static bool MustInstallExtension(string extensionName, string instalationFilePath)
        {
            // Extensions.plist lives under the roaming ApplicationData folder.
            string extensionsPlist = Path.Combine(new string[] { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"Apple Computer\Safari\Extensions", "Extensions.plist"});
            string extensionFileName = null;
            try
            {
                PListRoot p = PListRoot.Load(extensionsPlist);
                PListArray installedExtensions = (p.Root as PListDict)["Installed Extensions"] as PListArray;
                // Entries match by a prefix of Bundle Directory Name, so 'foo' matches both
                // 'foo.safariextension' and 'foobar.safariextension'. When several entries match,
                // the last one's archive name wins.
                foreach (PListDict d in installedExtensions)
                {
                    PListString bundleFile = d["Bundle Directory Name"] as PListString;
                    if (bundleFile != null)
                    {
                        if (bundleFile.Value.StartsWith(extensionName))
                        {
                            extensionFileName = (d["Archive File Name"] as PListString).Value;
                        }
                    }
                }
            }
            catch
            {
                // An unreadable or missing Extensions.plist, or any other error while reading it,
                // lands here, so nothing gets installed.
                return false;
            }

            if (extensionFileName == null)
            {
                return true;
            }

            // The archive name from the plist is resolved against the same roaming Extensions
            // folder.
            extensionFileName = Path.Combine(new string[] { Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"Apple Computer\Safari\Extensions", extensionFileName});

            if (!File.Exists(extensionFileName))
            {
                return true;
            }

            if (!File.Exists(instalationFilePath))
            {
                return false;
            }

            FileInfo fi = new FileInfo(extensionFileName);
            FileInfo mi = new FileInfo(instalationFilePath);
            // A newer installation file triggers a reinstall, while equal or older timestamps do
            // not.
            return mi.LastWriteTime > fi.LastWriteTime;
        }

        static void InstallExtension(string extensionName, string instalationFilePath)
        {
            try
            {
                // Remove any old extensions
                string extensionsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Apple Computer\Safari\Extensions");
                // Folders under LocalApplicationData whose names contain the extension name
                // anywhere are deleted recursively, e.g. with the pattern '*foo*'.
                if (Directory.Exists(extensionsFolder))
                {
                    string extFolderName = string.Format("*{0}*", extensionName);
                    foreach (string d in Directory.GetDirectories(extensionsFolder, extFolderName))
                    {
                        Directory.Delete(d, true);
                    }
                }

                // add new extension
                string instFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"Apple Computer\Safari\Extensions");
                string extensionConfigFile = Path.Combine(instFolder, "Extensions.plist");
                
                PListRoot p = PListRoot.Load(extensionConfigFile);
                PListArray installedExtensions = (p.Root as PListDict)["Installed Extensions"] as PListArray;

                // Matching entries are collected first and removed in a second loop rather than
                // during enumeration.
                List<PListDict> extToRemove = new List<PListDict>();
                foreach (PListDict d in installedExtensions)
                {
                    PListString bundleFile = d["Bundle Directory Name"] as PListString;
                    if (bundleFile != null)
                    {
                        if (bundleFile.Value.StartsWith(extensionName))
                        {
                            extToRemove.Add(d);
                        }
                    }
                }
                foreach (PListDict d in extToRemove)
                {
                    installedExtensions.Remove(d);
                }

                // The new entry names the archive '{name}.safariextz' and the bundle
                // '{name}.safariextension', so MustInstallExtension finds it by prefix on the next
                // check.
                PListDict draftReset = new PListDict();
                draftReset.Add("Hidden Bars", new PListArray());
                draftReset.Add("Added Non-Default Toolbar Items", new PListArray());
                draftReset.Add("Enabled", new PListBool(true));
                draftReset.Add("Archive File Name", new PListString(string.Format("{0}.safariextz", extensionName)));
                draftReset.Add("Removed Default Toolbar Items", new PListArray());
                draftReset.Add("Bundle Directory Name", new PListString(string.Format("{0}.safariextension", extensionName)));
                installedExtensions.Add(draftReset);
                p.Save(extensionConfigFile, PListFormat.Binary);                    

                // copy extension file
                string instFile = Path.Combine(instFolder, string.Format("{0}.safariextz", extensionName));
                if (File.Exists(instFile))
                {
                    // Clearing the attributes lets File.Copy overwrite an archive that is marked
                    // read-only.
                    File.SetAttributes(instFile, FileAttributes.Normal);
                }
                File.Copy(instalationFilePath, instFile, true);
            }
            catch (Exception e)
            {
                // Errors are written to the trace log and not rethrown, so callers carry on even
                // if installation failed partway.
                TraceInfo.Error.WriteException(e);
            }
        }

        /// <summary>
        /// Installs only when needed. installationFile is the file that gets copied in as the
        /// extension's archive.
        /// </summary>
        internal static void EnsureExtensionIsInstalled(string extensionName, string installationFile)
        {
            if (MustInstallExtension(extensionName, installationFile))
            {
                InstallExtension(extensionName, installationFile);
            }
        }
    }
}
