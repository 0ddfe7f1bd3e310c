/*
 * Implements an MSBuild task that reads a version number from a leading xaml-preprocessor
 * instruction in the source XAML file, then runs one of three pipelines to write the destination
 * file. Version 1.0 runs the text-based XamlPreprocessor and checks its output for leftover
 * directive literals. Version 2.0 runs XamlPreprocessorLinq2 over the file, reading it from disk,
 * and pretty-prints the result. Version 1.5 chains the two: the first pass's text is handed to the
 * second pass through an in-memory resolver. MSBuild sets the public properties before Execute,
 * and they become each preprocessor's flags or conditional symbols; problems are logged rather
 * than thrown, so success is read from the log.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Telerik.BuildTasks.XamlPrinting;

namespace Telerik.BuildTasks
{
    public class PreprocessXaml : Task
    {
        /// <summary>
        /// Used by InitializeProcessorV1 unless both StripStyleManager properties are non-empty;
        /// setting only one of them leaves both defaults in force.
        /// </summary>
        private const string StripStyleManagerDefaultAssemblyName = "Telerik.Windows.Controls";

        private const string StripStyleManagerDefaultNamespaceUri = "http://schemas.telerik.com/2008/xaml/presentation";

        /// <summary>
        /// Directive literals that must not survive processing: ValidatePreprocessedResult reports
        /// any found in v1 output, and the same list is passed to GetMismatchedConditionValues
        /// after a v2 transform.
        /// </summary>
        private readonly string[] preprocessedLiterals = new[]
                                                             {
                                                                 "<?BODY BEGIN?>", "<?BODY END?>", "<?WPF BEGIN?>",
                                                                 "<?WPF END?>", "<?SLWPF4 BEGIN?>", "<?SLWPF4 END?>",
                                                                 "<?WPF35 BEGIN?>", "<?WPF35 END?>",
                                                                 "<?WPFINTERNAL BEGIN?>", "<?WPFINTERNAL END?>",
                                                                 "<?WPFEXTERNAL BEGIN?>", "<?WPFEXTERNAL END?>",
                                                                 "<?SL5WPF BEGIN?>", "<?SL5WPF END?>",
                                                                 "<?SL4 BEGIN?>", "<?SL4 END?>",
                                                                 "<?SILVERLIGHT BEGIN?>", "<?SILVERLIGHT END?>",
                                                                 "<?include", "<?merge", "<?filterConditionals",
                                                                 "<?ThemeType?>", "<?ThemeName?>"
                                                             };

        private ITaskItem sourceFile;

        /// <summary>
        /// ItemSpec goes through Path.GetFullPath, so a relative path resolves against the
        /// process's current directory.
        /// </summary>
        [Required]
        public ITaskItem SourceFile
        {
            get { return this.sourceFile; }
            set { this.sourceFile = value; }
        }

        private ITaskItem destinationFile;

        [Required]
        public ITaskItem DestinationFile
        {
            get { return this.destinationFile; }
            set { this.destinationFile = value; }
        }

        private string rootDirectory;

        public string RootDirectory
        {
            get { return this.rootDirectory; }
            set { this.rootDirectory = value; }
        }

        private bool wpf;

        public bool WPF
        {
            get { return this.wpf; }
            set { this.wpf = value; }
        }

        private bool wpf35;

        public bool WPF35
        {
            get { return this.wpf35; }
            set { this.wpf35 = value; }
        }

        private bool silverlight;

        public bool Silverlight
        {
            get { return this.silverlight; }
            set { this.silverlight = value; }
        }

        /// <summary>
        /// Compared with "SL5" and "SL4" using ordinal, case-sensitive equality; any other value,
        /// including null, sets neither flag.
        /// </summary>
        private string slPlatform;

        public string SLPlatform
        {
            get { return this.slPlatform; }
            set { this.slPlatform = value; }
        }

        private string themeType;

        public string ThemeType
        {
            get { return this.themeType; }
            set { this.themeType = value; }
        }

        /// <summary>
        /// Passed to the v1 preprocessor as is; no format check is made here.
        /// </summary>
        private string assemblyVersion;

        public string AssemblyVersion
        {
            get { return this.assemblyVersion; }
            set { this.assemblyVersion = value; }
        }

        private bool generateImplicitStyles;

        public bool GenerateImplicitStyles
        {
            get { return this.generateImplicitStyles; }
            set { this.generateImplicitStyles = value; }
        }

        private bool generateVersionSpecificTheme;

        public bool GenerateVersionSpecificTheme
        {
            get { return this.generateVersionSpecificTheme; }
            set { this.generateVersionSpecificTheme = value; }
        }

        private bool isExternalTheme;

        public bool IsExternalTheme
        {
            get { return this.isExternalTheme; }
            set { this.isExternalTheme = value; }
        }

        private string stripStyleManagerAssemblyName;

        public string StripStyleManagerAssemblyName
        {
            get { return this.stripStyleManagerAssemblyName; }
            set { this.stripStyleManagerAssemblyName = value; }
        }

        private string stripStyleManagerNamespaceUri;

        public string StripStyleManagerNamespaceUri
        {
            get { return this.stripStyleManagerNamespaceUri; }
            set { this.stripStyleManagerNamespaceUri = value; }
        }

        public override bool Execute()
        {
            // Read before the try so the generic catch can still name the file when GetFullPath
            // itself throws.
            var absoluteSourceFilePath = this.SourceFile.ItemSpec;

            try
            {
                var sourcePath = Path.GetFullPath(absoluteSourceFilePath);

                var xamlPreProcessorVersion = this.ReadXamlPreprocessorVersion(sourcePath);

                // Decimal equality ignores trailing zeros, so a declared version of "2" or "2.00"
                // also selects the 2.0 pipeline.
                if (xamlPreProcessorVersion == 1.0M)
                {
                    this.RunXamlPreprocessorVersion1();
                }
                else if (xamlPreProcessorVersion == 1.5M)
                {
                    this.RunXamlPreprocessorVersion1dot5();
                }
                else if (xamlPreProcessorVersion == 2.0m)
                {
                    this.RunXamlPreprocessorVersion2();
                }
                else
                {
                    // Unknown version.
                    this.Log.LogError(
                        "PreprocessedXaml",
                        string.Empty,
                        "xaml-preprocessor",
                        sourcePath,
                        0,
                        0,
                        0,
                        0,
                        "XamlPreprocessor version {0} not implemented.",
                        xamlPreProcessorVersion);
                }
            }
            catch (XmlException exception)
            {
                // XmlException carries its own source URI and position, so the error points at the
                // offending line rather than at the task's source file.
                this.Log.LogError(string.Empty,
                                  string.Empty,
                                  string.Empty,
                                  exception.SourceUri,
                                  exception.LineNumber,
                                  exception.LinePosition,
                                  exception.LineNumber,
                                  exception.LinePosition,
                                  exception.Message);
            }
            catch (Exception exception)
            {
                // Any other failure, such as an unreadable file or a version string decimal.Parse
                // rejects, is reported against the source path with no position.
                this.Log.LogError(string.Empty,
                                  string.Empty,
                                  string.Empty,
                                  absoluteSourceFilePath,
                                  0,
                                  0,
                                  0,
                                  0,
                                  exception.Message);
            }

            // The runners log their failures instead of throwing, so the log, not the control
            // flow, decides the task's result.
            return !this.Log.HasLoggedErrors;
        }

        private decimal ReadXamlPreprocessorVersion(string sourcePath)
        {
            // A file without the instruction, or whose instruction the regex does not match, is
            // treated as version 1.0.
            var version = 1.0M;
            var contents = File.ReadAllText(sourcePath);
            // The instruction only counts at the very start of the text; leading whitespace or a
            // byte-order mark character in the read text means the default version is used.
            if (contents.StartsWith("<?xaml-preprocessor"))
            {
                // Example: a file starting with <?xaml-preprocessor version="1.5"?> yields the
                // group value "1.5".
                var preprocessorExpression = new Regex("^<\\?xaml-preprocessor\\s+version\\s*=\\s*\"(?<version>[0-9]*(.[0-9]*)?)\"\\s*\\?>");
                var preprocessorMatch = preprocessorExpression.Match(contents);
                var versionString = preprocessorMatch.Groups["version"].Value;
                if (!string.IsNullOrWhiteSpace(versionString))
                {
                    // Invariant culture keeps "1.5" parsing as one and a half even on machines
                    // whose decimal separator is a comma.
                    version = decimal.Parse(versionString, CultureInfo.InvariantCulture);
                }
            }
            return version;
        }

        private void RunXamlPreprocessorVersion1()
        {
            var absoluteSourceFilePath = this.SourceFile.ItemSpec;
            var sourcePath = Path.GetFullPath(absoluteSourceFilePath);

            this.Log.LogMessage("Processing v1.0: " + sourcePath);
            var timer = Stopwatch.StartNew();

            // Shared by the main read and by include resolution, so every file is read with
            // File.ReadAllText's default encoding detection.
            Func<string, string> loadFile = path => File.ReadAllText(path);
            var preprocessor = this.InitializeProcessorV1(sourcePath);
            preprocessor.ResolveFileInclude = loadFile;

            string processedResult = null;
            try
            {
                processedResult = preprocessor.Process(loadFile(sourcePath));
            }
            catch (Exception ex)
            {
                // On failure nothing is written, so the destination keeps whatever it held before.
                this.Log.LogErrorFromException(ex, false, true, absoluteSourceFilePath);
                return;
            }

            // Leftover literals are logged as errors, but the file is still written below, so the
            // output exists even when the task fails.
            this.ValidatePreprocessedResult(processedResult, sourcePath);

            var destinationFilePath = this.DestinationFile.ItemSpec;
            var destinationPath = Path.GetFullPath(destinationFilePath);
            File.WriteAllText(destinationPath, processedResult);

            this.Log.LogMessage("Completed Processing v1.0: " + sourcePath + " in " + timer.Elapsed);
        }

        private void RunXamlPreprocessorVersion1dot5()
        {
            try
            {
                var sourceFile = this.SourceFile.ItemSpec;
                var sourcePath = Path.GetFullPath(sourceFile);

                // First run V1 to trim <merged> and <include> sections.
                this.Log.LogMessage("Processing v1.5: " + sourcePath);
                var timer = Stopwatch.StartNew();

                Func<string, string> loadFile = path => File.ReadAllText(path);
                // This pass only resolves merge and include sections; missing-key errors are
                // turned off because the v2 pass that follows handles the conditionals.
                var preProcessorVersion1 = this.InitializeProcessorV1(sourcePath);
                preProcessorVersion1.ResolveFileInclude = loadFile;
                preProcessorVersion1.ReportMissingKeyErrors = false;

                string processedResultFromVersion1 = null;
                try
                {
                    processedResultFromVersion1 = preProcessorVersion1.Process(loadFile(sourcePath));
                }
                catch (Exception ex)
                {
                    this.Log.LogErrorFromException(ex, false, true, sourceFile);
                    return;
                }

                // A literal left here is reported, yet processing continues into the v2 pass.
                this.ValidatePreprocessedResult(processedResultFromVersion1, sourcePath);

                // Then run V2 for the conditionals to avoid conflicting of merged file indentation.
                var processor = this.InitializeProcessorV2();
                var xmlResolver = new ProjectStringXmlResolver();
                // The v1 output is served only when the requested path text equals the full
                // source path exactly. Every other path, such as merged or included fragments, is
                // read from disk.
                xmlResolver.StringResolver = absolutePath => absolutePath == sourcePath ? processedResultFromVersion1 : null;
                processor.XmlResolver = xmlResolver;
                // The document URI is built from the same full path the string resolver compares
                // against, which is how the transform's read of the source receives the v1 text
                // instead of the file on disk.
                processor.DocumentUri = new Uri(sourcePath, UriKind.Absolute);

                var printer = new XamlPrettyPrint();
                printer.Writer = new StringWriter();

                var destinationFile = this.DestinationFile.ItemSpec;
                var destinationPath = Path.GetFullPath(destinationFile);
                // File.CreateText truncates an existing destination; if Transform or Print throws,
                // the file is left empty or partly written.
                using (var destinationFileWriter = File.CreateText(destinationPath))
                {
                    var outputPrinter = new XamlPrettyPrint();
                    outputPrinter.Writer = destinationFileWriter;
                    var result = processor.Transform();
                    outputPrinter.Print(result);
                    destinationFileWriter.Flush();
                }

                // Runs after the output is written, so condition-value errors fail the task
                // without removing the written file.
                this.LogMismatchConditionValueErrors(processor, sourceFile);

                timer.Stop();
                this.Log.LogMessage("Completed Processing v1.5: " + sourcePath + " in " + timer.Elapsed);
            }
            catch (LoggedException)
            {
            }
            catch (Exception ex)
            {
                // Other exceptions are logged here; a LoggedException is swallowed above, so its
                // effect on the result depends only on what is already in the log.
                this.Log.LogErrorFromException(ex);
            }
        }

        private void RunXamlPreprocessorVersion2()
        {
            try
            {
                var sourceFile = this.SourceFile.ItemSpec;
                var sourcePath = Path.GetFullPath(sourceFile);

                this.Log.LogMessage("Processing v2.0: " + sourcePath + ", GenerateImplicitStyles: " + this.GenerateImplicitStyles + ", WPF: " + this.WPF + ", GenerateVersionSpecificTheme: " + this.GenerateVersionSpecificTheme);

                var timer = Stopwatch.StartNew();
                var processor = this.InitializeProcessorV2();
                // The plain resolver reads every requested URI from disk, including the source
                // document itself.
                var xmlResolver = new ProjectXmlResolver();
                processor.XmlResolver = xmlResolver;
                processor.DocumentUri = new Uri(sourcePath, UriKind.Absolute);

                var destinationFile = this.DestinationFile.ItemSpec;
                var destinationPath = Path.GetFullPath(destinationFile);
                // Same write path as the v1.5 pass, minus the in-memory substitution of the source
                // text.
                using (var destinationFileWriter = File.CreateText(destinationPath))
                {
                    var outputPrinter = new XamlPrettyPrint();
                    outputPrinter.Writer = destinationFileWriter;
                    var result = processor.Transform();
                    outputPrinter.Print(result);
                    destinationFileWriter.Flush();
                }

                // Reports condition values used in the source that the preprocessor flags as
                // mismatched, one error each.
                this.LogMismatchConditionValueErrors(processor, sourceFile);

                timer.Stop();
                this.Log.LogMessage("Completed Processing v2.0: " + sourcePath + " in " + timer.Elapsed);
            }
            catch (LoggedException)
            {
            }
            catch (Exception ex)
            {
                this.Log.LogErrorFromException(ex);
            }
        }

        private string TransformNamespacesForVersionSpecificBuilds(string textResult)
        {
            // Applies only to non-implicit WPF builds that generate a version-specific theme; any
            // other combination returns the text unchanged.
            if (!this.GenerateImplicitStyles && this.WPF && this.GenerateVersionSpecificTheme)
            {
                // WPF specific split like Telerik.Windows.Controls.Input.Implicit
                // This require merging multiple assemblies from Telerik.Windows.Controls and Telerik.Windows.Theme
                const RegexOptions WindowsMatchingRegularExpression =
                    RegexOptions.Multiline | RegexOptions.Compiled;

                const RegexOptions searchRegexOptions = RegexOptions.Compiled;

                // Version sensitive to transform Telerik.Windows.Controls and Telerik.Windows.Controls.Input to Telerik.Windows.Controls,Version=2011.1.2.x,Culture=neutral,PublicKeyToken=5803cfa389c90ce7
                const string AssemblyVersionMatchingRegularExpression =
                    "(?<mappingStart>xmlns:.*?=\"clr-namespace:Telerik.*?;assembly=)(?<namespaceName>.*?)(?<mappingEnd>\")";

                const string GenericThemeMatchingRegularExpression =
                    "[a-zA-Z]+:(?<themeName>[a-zA-Z]+(_?)[a-zA-Z0-9]+)Theme(?=[^a-zA-Z0-9])"; // (?=)Is the positive lookaround

                // Appends the configured version, culture and public key token to each Telerik
                // clr-namespace mapping's assembly name; for example
                // assembly=Telerik.Windows.Controls becomes
                // assembly=Telerik.Windows.Controls,Version= followed by AssemblyVersion and the
                // remaining fields.
                textResult = new Regex(
                    AssemblyVersionMatchingRegularExpression,
                    WindowsMatchingRegularExpression).Replace(
                    textResult,
                    m =>
                    m.Groups["mappingStart"].Value
                    + m.Groups["namespaceName"].Value
                    + ",Version=" + this.AssemblyVersion + ",Culture=neutral,PublicKeyToken=5803cfa389c90ce7"
                    + m.Groups["mappingEnd"].Value);

                // Rewrites any prefixed name ending in Theme and followed by a non-alphanumeric
                // character, such as local:Office_BlackTheme", to
                // external:Office_BlackThemeExternal, keeping the captured theme name.
                textResult = new Regex(
                    GenericThemeMatchingRegularExpression,
                    searchRegexOptions).Replace(
                    textResult,
                    m =>
                    "external:" + m.Groups["themeName"].Value
                    + "ThemeExternal");
            }

            return textResult;
        }

        private XamlPreprocessor InitializeProcessorV1(string sourcePath)
        {
            var assemblyName = StripStyleManagerDefaultAssemblyName;
            var namespaceUri = StripStyleManagerDefaultNamespaceUri;
            // Both overrides must be non-empty together, so the assembly name and namespace URI
            // always come from the same source.
            if (!string.IsNullOrEmpty(this.StripStyleManagerAssemblyName) && !string.IsNullOrEmpty(this.StripStyleManagerNamespaceUri))
            {
                assemblyName = this.StripStyleManagerAssemblyName;
                namespaceUri = this.StripStyleManagerNamespaceUri;
            }
            // SL5WPF is also set for every WPF build, whatever SLPlatform holds.
            return new XamlPreprocessor(string.Empty, sourcePath, assemblyName, namespaceUri, this.BuildEngine)
                                {
                                    WPF = this.WPF,
                                    WPF35 = this.WPF35,
                                    Silverlight = this.Silverlight,

                                    SL5WPF = this.WPF || this.SLPlatform == "SL5",
                                    SL4 = this.SLPlatform == "SL4",

                                    ThemeType = this.ThemeType,
                                    GenerateVersionSpecificTheme = this.GenerateVersionSpecificTheme,
                                    GenerateImplicitStyles = this.GenerateImplicitStyles,
                                    IsExternalTheme = this.IsExternalTheme,

                                    AssemblyVersion = this.AssemblyVersion
                                };
        }

        private XamlPreprocessorLinq2 InitializeProcessorV2()
        {
            var logAdapter = new LogAdapter(this.Log);
            // Warnings from the v2 preprocessor are reported as errors, so any warning fails the
            // task.
            logAdapter.LogWarningsAsErrors = true;
            var processor = new XamlPreprocessorLinq2 { Logger = logAdapter };
            if (string.IsNullOrEmpty(this.RootDirectory))
            {
                var currentPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Without RootDirectory the root is three levels above the folder holding this
                // task's assembly; for example an assembly in C:\a\b\c\d gives
                // C:\a\b\c\d\..\..\..\, which the Uri resolves to C:\a\.
                var rootDir = Path.GetDirectoryName(currentPath) + "\\..\\..\\..\\";
                var rootUri = new Uri(rootDir);
                processor.RootUri = rootUri;
            }
            else
            {
                // RootDirectory must be an absolute path or URI; a relative one makes the Uri
                // constructor throw, which the runner's catch logs.
                processor.RootUri = new Uri(this.RootDirectory);
            }

            // Local clr-namespace mappings are allowed for every non-Silverlight build.
            processor.SupportsLocalClrNamespaces = !this.Silverlight;

            // Each symbol is added only when its flag is true, under the same name as the
            // property, so source conditionals must use these exact spellings.
            AddConditionalCompilationSymbolIfSet(processor, this.WPF, "WPF");
            AddConditionalCompilationSymbolIfSet(processor, this.WPF35, "WPF35");
            AddConditionalCompilationSymbolIfSet(processor, this.Silverlight, "Silverlight");
            AddConditionalCompilationSymbolIfSet(processor, this.GenerateImplicitStyles, "GenerateImplicitStyles");
            AddConditionalCompilationSymbolIfSet(processor, this.GenerateVersionSpecificTheme, "GenerateVersionSpecificTheme");
            AddConditionalCompilationSymbolIfSet(processor, this.IsExternalTheme, "IsExternalTheme");

            var xmlWriterSettings = new XmlWriterSettings()
                {
                    NamespaceHandling = NamespaceHandling.OmitDuplicates,
                    OmitXmlDeclaration = true,
                    Indent = true,
                    IndentChars = "    ",
                    NewLineChars = "\n",
                    NewLineHandling = NewLineHandling.Replace,
                    NewLineOnAttributes = false
                };

            return processor;
        }

        /// <summary>
        /// Adds the symbol at most once per call; calling twice with the same name adds it twice,
        /// as nothing here checks for duplicates.
        /// </summary>
        private static void AddConditionalCompilationSymbolIfSet(IXamlPreprocessor2 xamlPreproccessorV2, bool available, string attribute)
        {
            if (available)
            {
                xamlPreproccessorV2.ConditionalSymbols.Add(attribute);
            }
        }

        private void ValidatePreprocessedResult(string processedContents, string sourcePath)
        {
            foreach (var literal in this.preprocessedLiterals)
            {
                // string.Contains is an ordinal, case-sensitive search, so only exact spellings
                // are found; each literal present yields one error, however often it appears.
                if (processedContents.Contains(literal))
                {
                    this.Log.LogError("File {0} contains unnecessary preprocessed literal {1}", sourcePath, literal);
                }
            }
        }

        private void LogMismatchConditionValueErrors(XamlPreprocessorLinq2 preprocessor, string sourceFile)
        {
            // Every value the preprocessor returns is logged as a separate error against the
            // source item spec.
            var mismatchedConditionValues = preprocessor.GetMismatchedConditionValues(this.preprocessedLiterals.ToList());
            foreach (var mismatchedConditionValue in mismatchedConditionValues)
            {
                this.Log.LogError("An undefined condition value is used: '{0}' in {1} file.", mismatchedConditionValue, sourceFile);
            }
        }
    }
}
