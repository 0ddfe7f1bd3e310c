/*
 * Runs sltest.exe, taken from the folder that holds this task's assembly, and passes it an
 * optional test container and results file as quoted options.
 */
namespace Telerik.BuildTasks
{
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;
    using Microsoft.Build.Framework;
    using Microsoft.Build.Utilities;

    public class SilverlightTestTask : ToolTask
    {
        protected override string ToolName
        {
            get { return "sltest.exe"; }
        }

        protected override string GenerateFullPathToTool()
        {
            // Uses the directory of the loaded task assembly, so sltest.exe must be deployed next
            // to it.
            string directory = Path.GetDirectoryName(this.GetType().Assembly.Location);
            return Path.Combine(directory, this.ToolExe);
        }

        protected override string GenerateCommandLineCommands()
        {
            var commandLine = new StringBuilder();
            AppendCommandLineArgument(commandLine, "testcontainer", this.TestContainer);
            AppendCommandLineArgument(commandLine, "resultsfile", this.ResultsFile);
            return commandLine.ToString();
        }

        public string TestContainer { get; set; }

        public string ResultsFile { get; set; }

        private static void AppendCommandLineArgument(StringBuilder commandLine, string option, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Empty values are skipped. Quotes and a trailing separator are removed before the
                // value is re-quoted, so a backslash cannot escape the closing quote.
                commandLine.AppendFormat("/{0}:\"{1}\" ", option, value.Trim('"').TrimEnd(Path.DirectorySeparatorChar));
            }
        }
    }
}
