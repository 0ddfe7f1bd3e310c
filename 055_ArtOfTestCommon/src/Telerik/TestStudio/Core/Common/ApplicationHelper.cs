// ApplicationHelper and ProjectType are declared in no file of the first commit: written from their caller, the project
// explorer's controller (part 009), which opens the scheduling setup program and a project's own program (the API
// project's, with the project's folder).
using System;
using System.Diagnostics;
using System.IO;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Core.Common
{
    /// <summary>
    /// The kinds of project a program of the product opens.
    /// </summary>
    public enum ProjectType
    {
        TestProject,
        ApiProject
    }

    /// <summary>
    /// Starts the product's other programs from its installation folder (RegistryConstants.BinPath; the running
    /// program's folder when none is registered).
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// The scheduling setup program (part 087, Telerik.TestStudio.Scheduling.Setup).
        /// </summary>
        public const string SchedulingSetupExeName = "Telerik.TestStudio.Scheduling.Setup.exe";

        /// <summary>
        /// The program of an API project, in the ApiTesting folder beside the API tests' runner
        /// (ApiTesting\runnerconsole, which the executor starts).
        /// </summary>
        public static readonly string ApiProjectExePath = Path.Combine("ApiTesting", "Telerik.ApiTesting.exe");

        private static string BinFolder
        {
            get
            {
                string bin = RegistryConstants.BinPath;
                return string.IsNullOrEmpty(bin) ? AppDomain.CurrentDomain.BaseDirectory : bin;
            }
        }

        /// <summary>
        /// Starts the scheduling setup program; false when it is not installed.
        /// </summary>
        public static bool OpenSchedulingSetup()
        {
            return Start(Path.Combine(BinFolder, SchedulingSetupExeName), string.Empty);
        }

        /// <summary>
        /// The command line of a project's program: the project's folder (quoted), "/new" to make the project there
        /// first, and the kind of project.
        /// </summary>
        public static string BuildArguments(string projectFolder, bool createNew, ProjectType projectType = ProjectType.TestProject)
        {
            return string.Format("\"{0}\"{1} /type:{2}", projectFolder, createNew ? " /new" : string.Empty, projectType);
        }

        /// <summary>
        /// Starts the program of the kind of project with the arguments; false when it is not installed or does not
        /// start.
        /// </summary>
        public static bool StartApp(string arguments, ProjectType projectType)
        {
            if (projectType != ProjectType.ApiProject)
            {
                return false;
            }

            return Start(Path.Combine(BinFolder, ApiProjectExePath), arguments);
        }

        private static bool Start(string path, string arguments)
        {
            if (!File.Exists(path))
            {
                TraceInfo.Framework.WriteLine(string.Format("Unable to start '{0}': the file does not exist.", path));
                return false;
            }

            try
            {
                Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(path) });
                return true;
            }
            catch (Exception ex)
            {
                TraceInfo.Framework.ReportException(ex, "Unable to start " + path);
                return false;
            }
        }
    }
}
