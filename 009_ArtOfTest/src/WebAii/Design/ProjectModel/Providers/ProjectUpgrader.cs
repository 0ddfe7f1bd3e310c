/*
 * Upgrades a Test Studio project in place. UpgradeProject backs the project up, sets a new version
 * string and fills in new user-setting defaults, then converts each test file to JSON while
 * reporting one progress step per test. A failed backup, or an exception anywhere in that
 * sequence, leaves args in the failed state with a message. A failure converting one test is only
 * logged, so the remaining tests still run. BackupProjectToZip separately archives the project
 * folder and sets the shared progress reporter's busy text before and after packing.
 */
namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Serialization;
    using ArtOfTest.WebAii.Design.Extensions;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Autofac;
    using Newtonsoft.Json;
    using System;
    using System.IO;
    using System.Linq;
    using Telerik.TestingFramework.Extensions;
    using Telerik.Windows.Zip;
    using Element = ArtOfTest.WebAii.ObjectModel.Element;
    // This code contains routines to upgrade Test Studio test files and projects.
    // The code might require access to the full Test Studio engine which lives in WebAii.dll
    // To make this dependency clear and explicit, the code is in the WebAii.Design namespace
    // rather than ProjectModel.

    public static class ProjectUpgrader
    {
        /// <summary>
        /// This is resolved again on every read, so Orchestrator.Current.UIProject must be
        /// available whenever progress is reported.
        /// </summary>
        private static IDataProgressReportingService ProgressReporter { get { return Orchestrator.Current.UIProject.ScopedContainer.ResolveNamed<IDataProgressReportingService>("LightTestsProviderReporterKey"); } }

        // Upgrade a project to match the latest Test Studio specifications.
        // The project is backed up first, then its version and settings are updated
        // and all of its tests are converted.
        public static void UpgradeProject(ProjectUpgradeArgs args)
        {
            try
            {
                //1.- Backup project
                bool bRes = BackupProject(args.Project);
                // Returning here before any change means a failed backup leaves the project's
                // version and tests untouched.
                if (!bRes)
                {
                    args.Error = "Backup project failed!";
                    args.State = ProjectUpgradeStates.UgradeFailed;
                    return;
                }

                args.Project.Version = "2020.1.306.0";
                // This passes args.ProjectVersion, which is read separately from the
                // Project.Version assigned just above.
                args.Project.UserSettings.InitNewPropertiesDefaultValuesV2(args.ProjectVersion);

                // Per-test exceptions are swallowed inside, so reaching the success state does not
                // mean every test converted.
                UpgradeTests(args);

                args.State = ProjectUpgradeStates.UpgradeSuccesful;
                //This is here so that if UpgradeTest gets called many time on the same arguments after upgrade it does not do anything
                args.Project.Upgraded = true;
            }
            catch (Exception ex)
            {
                // Upgraded stays unset on this path, so the arguments can be upgraded again later.
                args.State = ProjectUpgradeStates.UgradeFailed;
                args.Error = ex.Message;
            }
        }

        #region Zip backup

        public static void BackupProjectToZip(string rootPath, string zipPath)
        {
            AddProjectFilesToZip(rootPath, zipPath);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Exceptions become false after logging, so the caller can set its own fixed error
        /// message.
        /// </summary>
        private static bool BackupProject(Project proj)
        {
            try
            {
                proj.BackupProject();
                return true;
            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.ReportException(e);
                return false;
            }
        }

        private static void UpgradeTests(ProjectUpgradeArgs args)
        {
            int count = args.TestPaths.Count(), current = 0;

            // TotalCount matches the one ReportProgress(1) call made per path, so the bar reaches
            // 100%.
            ProgressReporter.TotalCount = args.TestPaths.Length;
            ProgressReporter.OperationName = "Upgraded";

            foreach (var path in args.TestPaths)
            {
                try
                {
                    TestUpgrader.ConvertTestToJson(new ConvertTestArgs(path, args.Project)
                    {
                        RemoveReadOnly = true
                    });
                }
                catch (Exception e)
                {
                    TraceInfo.TestStudio.ReportException(e);
                }

                //Report DataOperation.
                current++;
                // This is reported even when the conversion threw, so progress still advances past
                // failed tests.
                ProgressReporter.ReportProgress(1);
            }
        }

        private static void AddProjectFilesToZip(string rootPath, string fileName)
        {
            ProgressReporter.BusyText = "Packing old project archive...";
            // The file list is taken before the zip is created, so the archive never lists itself.
            string[] files = Directory.GetFiles(rootPath, "*.*", SearchOption.AllDirectories);

            var zip = ZipPackage.CreateFile(fileName);
            var backupDir = Path.Combine(rootPath, "Backup");
            var tsDir = Path.Combine(rootPath, ".ts");
            bool ignoreResultFile = false;

            var resultsDir = Path.Combine(rootPath, "Results");
            if(Directory.Exists(resultsDir))
            {
                var resultFiles = Directory.GetFiles(resultsDir, "*.*", SearchOption.AllDirectories);
                // The user is asked only when there are more than 1000 result files. For example,
                // 1001 files prompt the user, but 1000 are packed without asking.
                ignoreResultFile = resultFiles.Count() > 1000;
                // The dialog runs synchronously on the UI dispatcher and defaults to No. Answering
                // No keeps ignoreResultFile true and skips Results; Yes clears it so the results
                // are packed.
                if(ignoreResultFile)
                {
                    // ask the user
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // its an opt out dialog.
                        ignoreResultFile &= System.Windows.MessageBox.Show(
                            System.Windows.Application.Current.MainWindow,
                            "Test Studio has detected a significant number of files related to results." + Environment.NewLine +
                            "Adding these to the backup archive might slow down the upgrade process." + Environment.NewLine +
                            "Test Studio version does not affect results files and they will still be accessible in the Results View, no matter if backed up or not." + Environment.NewLine + Environment.NewLine +
                            "Would you like to backup the results files?", "Build Results Archive",
                            System.Windows.MessageBoxButton.YesNo,
                            System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) ==
                            System.Windows.MessageBoxResult.No;
                    }));
                }
            }

            // The filter prefixes above were built from the full project path. Entry names now
            // keep the project folder itself: for example, C:\P\Proj\Tests\a.tstest becomes
            // Proj\Tests\a.tstest.
            rootPath = Path.GetDirectoryName(rootPath);
            foreach (var file in files)
            {
                // Prefix matching skips any path that begins with the Backup or .ts folder path.
                // Results files are skipped only when the user opted out.
                if (!file.StartsWith(backupDir, StringComparison.OrdinalIgnoreCase)  && 
                    !file.StartsWith(tsDir, StringComparison.OrdinalIgnoreCase)      && 
                    !file.StartsWith(backupDir, StringComparison.OrdinalIgnoreCase)  && 
                    (!ignoreResultFile || !file.StartsWith(resultsDir, StringComparison.OrdinalIgnoreCase)))
                {
                    string entryName = file.Replace(rootPath, string.Empty).TrimStart(new char[] { '\\' });
                    zip.Add(file, entryName);
                }
            }
            zip.Close(true);

            // This restores the busy text for the upgrade steps that follow the packing.
            ProgressReporter.BusyText = "Upgrading project...";
        }

        #endregion //Private Methods

    }
}
