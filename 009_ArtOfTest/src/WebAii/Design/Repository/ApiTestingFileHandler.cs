/*
 * Lists and prepares the files of an API testing project under a project folder. It collects files
 * below the API tests folder while skipping excluded subfolders, creates the project folder and a
 * default settings JSON file when they are missing, and reads or writes the "projectLanguage"
 * value in that settings file. Folder and file creation failures and malformed settings JSON are
 * shown in error dialogs and reported as false or empty results.
 */
using ArtOfTest.Common.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.Common;
using ArtOfTest.Common.Design.UI;
using Telerik.TestStudio.Core.Common;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.WebAii.Design.Repository
{
    public static class ApiTestingFileHandler
    {
        public static IEnumerable<string> GetApiTestingFilePaths(string projectRootPath)
        {
            var apiFilePaths = new List<string> ();
            var apiTestingFolderPath = Path.Combine(projectRootPath, ApiTestingConstants.ApiTestsFolder);
            // Excluded names become full paths so they compare, by exact string equality, with the
            // paths Directory.GetDirectories returns.
            var blacklistedFolders = ApiTestingConstants.ApiTestsExcludedFolders.Select(folder => Path.Combine(apiTestingFolderPath, folder));

            GetFilteredFilePathsRecursive(apiTestingFolderPath, apiFilePaths, blacklistedFolders.ToList());
            return apiFilePaths;
        }

        /// <summary>
        /// Walks depth first, adding the current folder's files and then recursing into each
        /// subfolder not in the excluded list. An excluded folder is skipped with its whole
        /// subtree, and a missing folder adds nothing.
        /// </summary>
        private static void GetFilteredFilePathsRecursive(string currentDir, List<string> filePaths, IList<string> blacklistFolders)
        {
            if (Directory.Exists(currentDir))
            {
                filePaths.AddRange(Directory.GetFiles(currentDir));
                Directory.GetDirectories(currentDir)
                    .Except(blacklistFolders)
                    .ForEach(folder => GetFilteredFilePathsRecursive(folder, filePaths, blacklistFolders));
            }
        }

        public static bool TryCreateApiProjectFolder(string apiProjectPath)
        {
            if (!Directory.Exists(apiProjectPath))
            {
                var newFolder = apiProjectPath;
                // newFolder is passed by ref, so the dialog shows whatever value it holds after
                // the call.
                if (!SafeFileOperations.CreateFolder(ref newFolder))
                {
                    MessageBoxes.ShowErrorDialog(
                        $"Failed to create folder for API tests: '{newFolder}'");
                    return false;
                }
            }

            return true;
        }

        public static bool TryCreateApiDefaultSettingsFile(string projectSettingsPath)
        {
            // A minimal settings document containing only the $version key.
            var defaultSettings = "{" + Environment.NewLine + "\"$version\": \"project-settings/v1\"" + Environment.NewLine + "}";
            // An existing file is left untouched and counts as success; the default file is
            // written only when none exists.
            if (!File.Exists(projectSettingsPath) &&
                !SafeFileOperations.CreateOrUpdateFile(defaultSettings, projectSettingsPath))
            {
                MessageBoxes.ShowErrorDialog(
                    $"Failed to create settings file for API project: '{projectSettingsPath}'");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string when the file is missing, and null when the JSON has no
        /// projectLanguage key.
        /// </summary>
        public static string GetProjectLanguage(string projectSettingsPath)
        {
            string projectLanguage = string.Empty;

            if (!File.Exists(projectSettingsPath))
            {
                return projectLanguage;
            }

            string content = SafeFileOperations.ReadFileContent(projectSettingsPath);

            try
            {
                var settingsObj = JObject.Parse(content);
                projectLanguage = settingsObj?.Value<string>("projectLanguage");
            }
            catch(JsonReaderException e)
            {
                // On malformed JSON, the dialog is shown and the empty string is returned.
                MessageBoxes.ShowErrorDialog(string.Format("Failed to read Test Studio for APIs' project setings. Error: {0}", e), MessageBoxButtons.OK);
            }

            return projectLanguage;
        }

        /// <summary>
        /// Sets or replaces projectLanguage and rewrites the whole file from the parsed object.
        /// Returns false on malformed JSON or a failed write.
        /// </summary>
        public static bool TrySaveProjectLanguage(string projectSettingsPath, string projectLanguage)
        {
            try
            {
                var content = SafeFileOperations.ReadFileContent(projectSettingsPath);

                var projectSettings = JObject.Parse(content);

                projectSettings["projectLanguage"] = projectLanguage;


                if (!SafeFileOperations.CreateOrUpdateFile(projectSettings.ToString(), projectSettingsPath))
                {
                    return false;
                }
            }
            catch (JsonReaderException e)
            {
                MessageBoxes.ShowErrorDialog(string.Format("Failed to update project language in Test Studio for APIs' project setings. Error: {0}", e), MessageBoxButtons.OK);
                return false;
            }
            
            return true;
        }
    }
}
