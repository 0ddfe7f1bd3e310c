/*
 * Holds the three required command-line values that the CommandLine library fills in from the
 * arguments. It also builds the usage text for the help option. Main must call InitializePaths
 * after a successful parse and before the paths are used.
 */
using CommandLine;
using CommandLine.Text;
using System.Reflection;

namespace CompareDirectories
{
    class Options
    {
        [Option("path1", Required = true, HelpText = "Sets path1 for compare")]
        public string Path1 { get; set; }

        [Option("path2", Required = true, HelpText = "Sets path2 for compare")]
        public string Path2 { get; set; }

        [Option("logfile", Required = true, HelpText = "Sets log file.")]
        public string LogFile { get; set; }

        /// <summary>
        /// Resolves each value against the current working directory, so relative arguments such as
        /// Temp1 become absolute paths. Before parsing, the properties are null and GetFullPath
        /// would throw.
        /// </summary>
        public void InitializePaths()
        {
            this.LogFile = System.IO.Path.GetFullPath(this.LogFile);
            this.Path1 = System.IO.Path.GetFullPath(this.Path1);
            this.Path2 = System.IO.Path.GetFullPath(this.Path2);
        }

        [HelpOption]
        public string GetUsage()
        {
            // The help heading shows this assembly's name and version.
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();

            var help = new HelpText
            {
                Heading = new HeadingInfo(assembly.Name, assembly.Version.ToString()),
                AdditionalNewLineAfterOption = false,
                AddDashesToOption = true,
            };
            help.AddPostOptionsLine("Example: --Path1 Temp1 --Path2 Temp2 --LogFile results.log");
            help.AddPostOptionsLine("");
            help.AddOptions(this);

            return help;
        }
    }
}
