/*
 * Removes two legacy browser extensions from the Firefox profile. For each listed id, it deletes
 * the id's folder under the profile's extensions directory, then calls RegistryConstants twice to
 * delete its keys. The profile folder is derived from the prefs.js path that FirefoxConfiguration
 * locates.
 */
using System.IO;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.BrowserSpecialized.Firefox
{
    /// <summary>
    /// Holds logic for legacy extensions in Firefox. The actual path to the Preferences file is now pulled from 
    /// the new FirefoxConfiguration.
    /// </summary>
    class FirefoxLegacyExtensions
    {
        /// <summary>
        /// Computed once when the type is first used, and null when the profile files could not be
        /// found.
        /// </summary>
        private static readonly string PREFS_PATH = FirefoxConfiguration.GetSettingsFilePaths()?.PreferencesPath;
        private static string[] EXTENSION_IDS = { "TestStudioRecorder@welmerel.com", "webaii21_FF4@welmerel.com" };

        internal static void UninstallFirefoxExtension()
        {
            foreach (string id in EXTENSION_IDS)
            {
                DeleteExtension(id);
                DeleteExtensionKey(id);
            }
        }

        private static void DeleteExtension( string extension_id )
        {
            try
            {
                // Dropping the last 8 characters removes "prefs.js" and leaves the profile folder;
                // any failure, including a null PREFS_PATH, is swallowed so the remaining ids are
                // still processed.
                DirectoryInfo extensionDir = new DirectoryInfo( Path.Combine( Path.Combine( PREFS_PATH.Substring( 0, PREFS_PATH.Length - 8 ), @"extensions" ), extension_id ) );
                if ( Directory.Exists( extensionDir.FullName ) )
                {
                    Directory.Delete( extensionDir.FullName, true );
                }
            }
            catch
            {}
        }

        private static void DeleteExtensionKey(string extensionId)
        {
            RegistryConstants.DeleteFirefoxExtensionKey(extensionId);
            RegistryConstants.DeleteFirefoxExtensionKey64(extensionId);
        }
    }
}
