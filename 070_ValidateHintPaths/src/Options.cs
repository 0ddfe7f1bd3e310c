/*
 * Defines the command-line options the parser fills in: the directory to scan, the report file,
 * the HintPath regex and a verbose switch, plus the usage text.
 */
using CommandLine;
using CommandLine.Text;
using System;
using System.IO;
using System.Reflection;

namespace ValidateHintPaths
{
    internal class Options
    {
        [Option("directory", Required = true, HelpText = "Sets the directory, that will be checked.")]
        public string Directory { get; set; }

        [Option("file", Required = true, HelpText = "Sets the file that will be checked.")]
        public string File { get; set; }

        [Option("regex", Required = true, HelpText = "Sets regex that will be used.")]
        public string Regex { get; set; }

        [Option("verbose", HelpText = "Prints additional info to the console output.")]
        public bool Verbose { get; set; }

        /// <summary>
        /// Resolves relative paths against the current working directory; call it only after a
        /// successful parse, because both values are required and GetFullPath rejects null.
        /// </summary>
        public void InitializePaths()
        {
            this.Directory = System.IO.Path.GetFullPath(this.Directory);
            this.File = System.IO.Path.GetFullPath(this.File);
        }

        /// <summary>
        /// Builds the help text shown by the parser, headed with the assembly name and version.
        /// </summary>
        [HelpOption]
        public string GetUsage()
        {
            var assemly = Assembly.GetExecutingAssembly().GetName();
            var help = new HelpText
            {
                Heading = new HeadingInfo(assemly.Name, assemly.Version.ToString()),
                AdditionalNewLineAfterOption = false,
                AddDashesToOption = true
            };
            help.AddOptions(this);
            return help;
        }
    }
}
