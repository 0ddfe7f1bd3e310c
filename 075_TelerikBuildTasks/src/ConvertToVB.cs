/*
 * Runs an external converter executable as an MSBuild tool task, turning a source project into a
 * target project named by TargetProjectName. MSBuild sets the properties, and Execute logs the
 * inputs before handing off to ToolTask. ToolTask calls ValidateParameters, takes the executable
 * from GenerateFullPathToTool and its arguments from GenerateCommandLineCommands, and runs it
 * through ExecuteTool. Converter output lines are relayed to the build log. On a zero exit code
 * the expected output directory is published through GeneratedDirectory.
 */
using System.Text;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using System.IO;


namespace Telerik.BuildTasks
{
    public class ConvertToVB : ToolTask
    {
        private const string ErrorMessageHeader = "ConvertToVB Error: ";
        /// <summary>
        /// Switch prefixes passed to AppendSwitchIfNotNull, which writes the value straight after
        /// the colon and quotes it if it contains spaces, e.g. /SolutionPath:"C:\My Work\All.sln".
        /// </summary>
        private const string SolutionPathOption = "/SolutionPath:";
        private const string SourceSourceProjectPathOption = "/SourceProjectPath:";
        private const string TargetProjectNameOption = "/TargetProjectName:";
        private const string TargetProjectPathOption = "/TargetProjectPath:";
        private const string CopyRootNamespaceToTargetOption = "/CopyRootNamespace:";
        private const string RemoveRootNamespaceFromFilesOption = "/RemoveRootNamespaceFromFiles:";
        private const string UseExceptionParserOption = "/UseExceptionParser:";

        /// <summary>
        /// Its contents become the logged error text when the converter exits with a nonzero code.
        /// </summary>
        private StringBuilder errorMessageBuilder;

        public ConvertToVB()
        {
             errorMessageBuilder = new StringBuilder();
        }

        [Required]
        public string ConverterPath { get; set; }

        [Required]
        public string SolutionPath { get; set; }

        [Required]
        public string SourceProjectPath { get; set; }

        [Required]
        public string TargetProjectName { get; set; }

        /// <summary>
        /// Optional; the remaining string properties hold booleans as text, are checked by
        /// ValidateBool, and are passed through unchanged.
        /// </summary>
        public string TargetProjectPath { get; set; }

        public string CopyRootNamespace { get; set; }

        public string RemoveRootNamespaceFromFiles { get; set; }

        public string UseExceptionParser { get; set; }

        /// <summary>
        /// Set only after a successful run; stays null when the tool fails or when validation stops
        /// the task.
        /// </summary>
        [Output]
        public ITaskItem GeneratedDirectory { get; protected set; }

        #region ToolTask

        protected override string GenerateFullPathToTool()
        {
            // ToolTask runs this path directly, so it must point at the executable itself;
            // ValidateParameters checks that the file exists.
            return this.ConverterPath;
        }

        protected override string ToolName
        {
            get
            {
                // ToolTask uses this name in its messages, e.g. C:\tools\Converter.exe gives
                // Converter.
                return Path.GetFileNameWithoutExtension(this.ConverterPath);
            }
        }

        protected override string GenerateCommandLineCommands()
        {
            CommandLineBuilder builder = new CommandLineBuilder();
            this.GenerateRequiredCommandLineCommands(builder);
            this.GenerateOptionalCommandLineCommands(builder);
            return builder.ToString();
        }

        private void GenerateRequiredCommandLineCommands(CommandLineBuilder builder)
        {
            builder.AppendSwitchIfNotNull(SolutionPathOption, this.SolutionPath);
            builder.AppendSwitchIfNotNull(SourceSourceProjectPathOption, this.SourceProjectPath);
            builder.AppendSwitchIfNotNull(TargetProjectNameOption, this.TargetProjectName);
        }

        private void GenerateOptionalCommandLineCommands(CommandLineBuilder builder)
        {
            // IsSet skips empty strings as well as null; AppendSwitchIfNotNull alone would still
            // emit the switch with an empty value.
            if (IsSet(this.TargetProjectPath))
                builder.AppendSwitchIfNotNull(TargetProjectPathOption, this.TargetProjectPath);

            if (IsSet(this.CopyRootNamespace))
                builder.AppendSwitchIfNotNull(CopyRootNamespaceToTargetOption, this.CopyRootNamespace);

            if (IsSet(this.RemoveRootNamespaceFromFiles))
                builder.AppendSwitchIfNotNull(RemoveRootNamespaceFromFilesOption, this.RemoveRootNamespaceFromFiles);

            if (IsSet(this.UseExceptionParser))
                builder.AppendSwitchIfNotNull(UseExceptionParserOption, this.UseExceptionParser);
        }

        public override bool Execute()
        {
            this.Log.LogMessage(MessageImportance.Normal, "Starting conversion...");
            this.Log.LogMessage(MessageImportance.Normal, "Solution path -> " + this.SolutionPath);
            this.Log.LogMessage(MessageImportance.Normal, "Source project path -> " + this.SourceProjectPath);
            this.Log.LogMessage(MessageImportance.Normal, "Target project name -> " + this.TargetProjectName);

            // The base run validates, builds the command line and starts the tool; a false
            // validation result ends the task before the tool starts.
            return base.Execute();
        }

        protected override void LogEventsFromTextOutput(string singleLine, MessageImportance messageImportance)
        {
            // Each line the tool writes is logged as a plain message at default importance,
            // ignoring the importance passed in, so converter output is not turned into warnings
            // or errors here.
            this.Log.LogMessage(singleLine);
        }

        protected override int ExecuteTool(string pathToTool, string responseFileCommands, string commandLineCommands)
        {
            // The base call returns the tool's exit code, and only 0 counts as success.
            int result = base.ExecuteTool(pathToTool, responseFileCommands, commandLineCommands);

            if (result != 0)
                this.Log.LogError(errorMessageBuilder.ToString());
            else
                GenerateOutputData();

            return result;
        }

        #endregion ToolTask

        private void GenerateOutputData()
        {
            // Derived from the source project folder and the target name only, e.g.
            // C:\src\App\App.csproj with name AppVB gives C:\src\App\..\AppVB\ with the .. segment
            // left unresolved.
            string sourceSourceProjectDirectoryPath = Path.GetDirectoryName(this.SourceProjectPath);
            // Default target project location
            string generatedDirectoryPath = sourceSourceProjectDirectoryPath + "\\..\\" + this.TargetProjectName + "\\";
            this.GeneratedDirectory = new TaskItem(generatedDirectoryPath);
        }

        #region Veification

        protected override bool ValidateParameters()
        {
            // The && chain stops at the first failing check, so each run logs at most one
            // validation error.
            bool result = this.ValidatePath(this.ConverterPath, "ConverterPath")
                           && this.ValidatePath(this.SolutionPath, "SolutionPath")
                           && this.ValidatePath(this.SourceProjectPath, "SourceProjectPath")
                           && this.ValidateBool(this.CopyRootNamespace, "CopyRootNamespace")
                           && this.ValidateBool(this.RemoveRootNamespaceFromFiles, "RemoveRootNamespaceFromFiles")
                           && this.ValidateBool(this.UseExceptionParser, "UseExceptionParser");

            return result;
        }

        private bool ValidatePath(string path, string parameterName)
        {
            // File.Exists is false for directories and for null or empty paths, so each checked
            // parameter must name an existing file.
            if (!File.Exists(path))
            {
                this.Log.LogError(ErrorMessageHeader + parameterName + " (" + path + ") does not exist!");
                return false;
            }

            return true;
        }

        private bool ValidateBool(string boolAsString, string parameterName)
        {
            // Unset values pass; set ones must parse as bool, so true or FALSE succeed while 1 or
            // yes fail.
            if (IsSet(boolAsString) && !CanConvertToBool(boolAsString))
            {
                this.Log.LogError("ConvertToVB Error: Input parameter " + parameterName + " cannot be converted to bool!");
                return false;
            }

            return true;
        }

        private static bool CanConvertToBool(string value)
        {
            bool returnValue = true;
            try
            {
                // bool.Parse accepts True or False in any letter case, with surrounding
                // whitespace, and throws otherwise; the exception only selects the false result.
                bool.Parse(value);
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }

        private static bool IsSet(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        #endregion Veification
    }
}
