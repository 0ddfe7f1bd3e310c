/*
 * Builds the ArtOfTest folder path under the current user's application data folder, composing the
 * path without creating the folder.
 */
using System;
using System.IO;

namespace ArtOfTest.WebAii.Core
{
    internal class BaseCofig
    {
        private const string ARTOFTEST_FOLDER_NAME = "ArtOfTest";

        public static string GetArtOfTestFolder()
        {
            var userAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Path.Combine(userAppDataFolder, ARTOFTEST_FOLDER_NAME);
            return Path.Combine(userAppDataFolder, ARTOFTEST_FOLDER_NAME);
        }
    }
}
