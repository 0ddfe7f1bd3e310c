/*
 * Holds the four required command-line values that the CommandLine parser fills from the
 * arguments, and builds the help text shown for them. Call InitializePaths after parsing succeeds,
 * so that the later file-system calls get absolute paths.
 */
using System;
using System.IO;
using System.Reflection;
using CommandLine;
using CommandLine.Text;

namespace ValidateTargetPlatform
{
    internal class Options
    {
        [Option("directory", Required = true, HelpText = "Sets the directory, that will be checked.")]
        public string Directory { get; set; }

        [Option("outfile", Required = true, HelpText = "Sets the file that will be checked.")]
        public string OutFile { get; set; }

        [Option("Configuration", Required = true, HelpText = "Sets \"Configuration\" that will be checked.")]
        public string Configuration { get; set; }

        [Option("Platform", Required = true, HelpText = "Sets \"Platform\" that will be checked.")]
        public string Platform { get; set; }

        /// <summary>
        /// Resolves both paths against the process's current working directory. For example,
        /// "out\errors.txt" run from C:\work becomes C:\work\out\errors.txt.
        /// </summary>
        public void InitializePaths()
        {
            Directory = Path.GetFullPath(Directory);
            OutFile = Path.GetFullPath(OutFile);
        }

        /// <summary>
        /// The HelpOption attribute makes the parser use this method's output as the usage text.
        /// The heading is built from the executing assembly's name and version.
        /// </summary>
        [HelpOption]
        public string GetUsage()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var help = new HelpText
            {
                Heading = new HeadingInfo(assemblyName.Name, assemblyName.Version.ToString()),
                AdditionalNewLineAfterOption = false,
                AddDashesToOption = true
            };

            help.AddOptions(this);

            // HelpText converts implicitly to string here.
            return help;
        }
    }
}
