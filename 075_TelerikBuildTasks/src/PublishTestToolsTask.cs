/*
 * Runs MSTest.exe with MSTest's publish options, so that test results are sent to a build server.
 * ToolTask asks GenerateFullPathToTool for the executable, which it finds through the Visual
 * Studio install folder in the registry, and asks GenerateCommandLineCommands for the arguments.
 * Each option that has no value is left off the command line.
 */
namespace Telerik.BuildTasks
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Microsoft.Build.Framework;
    using Microsoft.Build.Utilities;
    using Microsoft.Win32;

    public class PublishTestToolsTask : ToolTask
    {
        /// <summary>
        /// Stays null until VersionNumber is set, so that a default can be told apart from an
        /// explicit value.
        /// </summary>
        private int? versionNumber;

        public string BuildFlavor { get; set; }

        public string Platform { get; set; }

        public string PublishBuild { get; set; }

        public string PublishResultsFile { get; set; }

        public string PublishServer { get; set; }

        public string TeamProject { get; set; }

        public int VersionNumber
        {
            get
            {
                // Unset means 9, which selects the registry key ending in "VisualStudio\9.0".
                if (!this.versionNumber.HasValue)
                {
                    return 9;
                }

                return this.versionNumber.Value;
            }

            set
            {
                this.versionNumber = value;
            }
        }

        protected override string ToolName
        {
            get
            {
                return "MSTest.exe";
            }
        }

        protected override string GenerateCommandLineCommands()
        {
            var commandLine = new StringBuilder();
            // Each option is written as "/name " or "/name:"value" " with a trailing space, so
            // appending them in sequence builds a valid list.
            AppendCommandLineArgument(commandLine, "nologo");
            AppendCommandLineArgument(commandLine, "publish", this.PublishServer);
            AppendCommandLineArgument(commandLine, "publishbuild", this.PublishBuild);
            AppendCommandLineArgument(commandLine, "teamproject", this.TeamProject);
            AppendCommandLineArgument(commandLine, "platform", this.Platform);
            AppendCommandLineArgument(commandLine, "flavor", this.BuildFlavor);
            AppendCommandLineArgument(commandLine, "publishresultsfile", this.PublishResultsFile);
            return commandLine.ToString();
        }

        protected override string GenerateFullPathToTool()
        {
            var subKey = string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\Microsoft\VisualStudio\{0}.0", this.VersionNumber);
            var directory = string.Empty;
            using (var installDir = Registry.LocalMachine.OpenSubKey(subKey))
            {
                if (installDir != null)
                {
                    // Reads InstallDir as a string; a missing value or one of another type leaves
                    // directory null.
                    directory = installDir.GetValue("InstallDir") as string;
                }
            }

            // With no key and no usable InstallDir, only the bare ToolExe name is returned.
            if (string.IsNullOrEmpty(directory))
            {
                return this.ToolExe;
            }

            return Path.Combine(directory, this.ToolExe);
        }

        private static void AppendCommandLineArgument(StringBuilder commandLine, string option)
        {
            commandLine.AppendFormat("/{0} ", option);
        }

        private static void AppendCommandLineArgument(StringBuilder commandLine, string option, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Strips surrounding quotes and a trailing separator before re-quoting, because a
                // backslash just before the closing quote would escape it on the Windows command
                // line; for example, out\ becomes /flavor:"out".
                commandLine.AppendFormat("/{0}:\"{1}\" ", option, value.Trim('"').TrimEnd(Path.DirectorySeparatorChar));
            }
        }
    }
}
