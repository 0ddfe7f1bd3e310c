using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design
{
	internal static class StandaloneUtils
	{
        private static readonly string ARTOFTEST_FOLDER_NAME = "ArtOfTest";
        private static readonly string FEEDBACK_SETTINGS_FILE_NAME = "FeedbackSettings.xml";
        private static readonly string FEEDBACK_SETTINGS_JSON_FILE_NAME = "FeedbackSettings.json";

		/// <summary>
		/// Generates a new file name based on naming scheme if a file already exists.
		/// </summary>
		/// <returns></returns>
		internal static string GenerateNumberedFilename(string dir, string basename, bool numberInBrackers = true)
		{
			string newFilename = Path.Combine(dir, basename);
			if (File.Exists(newFilename) || Directory.Exists(newFilename))
			{
				string extString = string.Empty;
				string negFilename = basename;
				string oldFilename = basename;
				do
				{
					// Strips every extension, so "a.b.c" gives base "a" and extString ".b.c",
					// keeping multi-part extensions together.
					oldFilename = negFilename;
					extString = Path.GetExtension(oldFilename) + extString;
					negFilename = Path.GetFileNameWithoutExtension(oldFilename);

				} while (!string.Equals(oldFilename, negFilename));

				var i = 1;

				// A trailing number in brackets continues from that number. For example,
				// "file(3).txt" yields "file(3).txt" and then "file(4).txt", not "file(3)(1).txt".
				var regEx = System.Text.RegularExpressions.Regex.Match(negFilename, @"(.*)\((\d+)\)$");// try to find (*) pattern
				// check if filename is numbered in the format file(1) - if so, want to append (2) after it
				if (regEx.Success && int.TryParse(regEx.Groups[2].Value, out i))
					negFilename = regEx.Groups[1].Value;
				else
					i = 1;

				// Without brackets the number is appended directly, as in "file1.txt". An existing
				// "(n)" suffix is still stripped first.
				if (numberInBrackers)
					newFilename = Path.Combine(dir, string.Format("{0}({1}){2}", negFilename, i, extString));
				else
					newFilename = Path.Combine(dir, string.Format("{0}{1}{2}", negFilename, i, extString));

				// Both files and folders count as taken, so a name never collides with either.
				while (File.Exists(newFilename) || Directory.Exists(newFilename))
				{
					i++;
					if (numberInBrackers)
						newFilename = Path.Combine(dir, string.Format("{0}({1}){2}", negFilename, i, extString));
					else
						newFilename = Path.Combine(dir, string.Format("{0}{1}{2}", negFilename, i, extString));
				}
			}

			// Returns the original combined path when nothing exists there yet.
			return newFilename;
		}
		/// <summary>
		/// Creates a copy of a directory structure, including all files. Returns the files copies.
		/// </summary>
		/// <param name = "path"></param>
		/// <param name = "newFilePath"></param>
		/// <returns></returns>
		internal static List<string> CopyDirectoryTree(string path, string newFilePath)
		{
			List<string> files = new List<string>();
			string[] dirs = Directory.GetDirectories(path);
			string[] filesOld = Directory.GetFiles(path);
			// The root folder itself is first in the returned list, followed by every copied
			// folder and file.
			Directory.CreateDirectory(newFilePath);
			files.Add(newFilePath);

			foreach (string dir in dirs)
			{
				// Target names go through numbering, so an existing target gets "(n)" copies
				// instead of being overwritten.
				string newDir = GenerateNumberedFilename(newFilePath, Path.GetFileName(dir), true);
				files.AddRange(CopyDirectoryTree(dir, newDir));
			}

			foreach (string file in filesOld)
			{
				string newName = GenerateNumberedFilename(newFilePath, Path.GetFileName(file), true);
				File.Copy(file, newName);
				files.Add(newName);
			}

			return files;
		}
		/// <summary>
		/// Returns if a full path starts with the specified path.
		/// </summary>
		internal static bool PathStartsWith(string path1, string path2)
		{
			// Case-insensitive, and walks up one directory at a time. For example, "C:\A\B" starts
			// with "c:\a", but "C:\AB" does not start with "C:\A".
			if (string.Equals(path1, path2, StringComparison.OrdinalIgnoreCase)) return true;
			if (path1.Length <= path2.Length) return false;
			return PathStartsWith(Path.GetDirectoryName(path1), path2);
		}

		/// <summary>
		/// we maintaing configurations related to bug tracking per user in the feedbackSettings.xml file.
		/// Now , this configuration should go per project. THis method will check for any configuration in the feedbackSettings file and
		/// if any , it will automatically import them into the project configuraiton file.
		/// This check should be done only once , after we dont have any bugTrackerSettings configured in the project '
		/// This method should get called at opening project or creation of new project.
		/// </summary>
		internal static void ImportBugTrackersSettings(BugConfigurationSet projectSet)
		{
			// If Project config has information no need to import .
			if (projectSet == null || projectSet.BugTrackerSettings.Count > 0) return;

			//If any exception , abort the process , we are to imports the config
			// this process is best effort.
			try
			{
				//look for the feedback setting file
				string settingsFilename = StandaloneUtils.FeedbackPerUserSettingsFilename;
			// The settings file path is empty if the folder could not be resolved, and then the
			// file check ends the import.
			if (!File.Exists(settingsFilename)) return ;
				FileHandler<UserSettings> serializer = new FileHandler<UserSettings>();
				UserSettings settings = serializer.LoadFromDisk(settingsFilename);

				if (settings == null) return ;

				ImportBugTrackersSettingsConfirmation confirmationDialog = new ImportBugTrackersSettingsConfirmation(settings.BugTrackerPersistableSettings);
				if (settings.BugTrackerPersistableSettings.Count > 0 &&
					ModalWindow.Show(confirmationDialog, 370, 240) == DialogResult.Yes)
				{
					#region import bugtracking settings
					foreach (KeyValuePair<string, BugTrackerPersistableSettings> pair in settings.BugTrackerPersistableSettings)
					{
						// Keys the project already has are kept. Only missing trackers are added.
						if (!projectSet.BugTrackerSettings.Keys.Contains(pair.Key))
						{
							projectSet.BugTrackerSettings.Add(pair.Key, pair.Value);
						}
					}
					#endregion
					#region set settings
					projectSet.BugAddAttachment = settings.BugAddAttachment;
					projectSet.BugAutoSubmit = settings.BugAutoSubmit;
					projectSet.BugDescriptionMask = settings.BugDescriptionMask;
					projectSet.BugTitleMask = settings.BugTitleMask;

					BugTrackersFactory.Current.ConfigureBugTrackers(settings.BugTrackerPersistableSettings, settings.ActiveBugTrackers);
					#endregion
				}
				else
				{
					// Declining, or having no trackers to import, resets the providers.
					BugTrackersFactory.Current.ResetProviders();
				}
			}
			catch (Exception ex)
			{
				// Failures are reported and swallowed, so opening a project never fails because of
				// this import.
				TraceInfo.TestStudio.ReportException(ex);
			}
		}

        internal static string FeedbackPerUserSettingsFilename
        {
            get
            {
                try
                {
                    // Both settings paths create the per-user folder as a side effect of being
                    // read.
                    var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ARTOFTEST_FOLDER_NAME);
                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);
                    var xmlSettingsPath = Path.Combine(folderPath, FEEDBACK_SETTINGS_FILE_NAME);
                    var jsonSettingsPath = Path.Combine(folderPath, FEEDBACK_SETTINGS_JSON_FILE_NAME);
                    // The JSON file takes precedence over the XML file when both exist.
                    if (File.Exists(jsonSettingsPath))
                        return jsonSettingsPath;
                    return xmlSettingsPath;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        internal static string FeedbackPerUserSettingsJsonFilename
        {
            get
            {
                try
                {
                    var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ARTOFTEST_FOLDER_NAME);
                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);
                    var jsonSettingsPath = Path.Combine(folderPath, FEEDBACK_SETTINGS_JSON_FILE_NAME);
                    return jsonSettingsPath;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        internal static string GetFileNameWithExtension(string filename)
        {
             return filename + ".tstest";
        }
        internal static string GetNewTestName(FolderNode node, string pkgName)
        {
            var filename = GetFileNameWithExtension(string.Format("{0}Test", pkgName));
           // The result has no extension. For example, package "Login" gives "LoginTest", or
           // "LoginTest(1)" if that file exists.
           return Path.GetFileNameWithoutExtension(GenerateNumberedFilename(node.FilePath, filename));
        }
    }
}
