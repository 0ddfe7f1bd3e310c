/*
 * Command-line options parsed by the CommandLine library. Both paths are required, so parsing
 * fails without them.
 */
using CommandLine;
using CommandLine.Text;
using System.Reflection;

namespace NuspecGenerator
{
    class Options
    {
        [Option("binariespath", Required = true, HelpText = "Sets path with binaries")]
        public string BinariesPath { get; set; }

        [Option("outputpath", Required = true, HelpText = "Sets path with generated nuspec files")]
        public string OutputPath { get; set; }


        [HelpOption]
        public string GetUsage()
        {
            // The help text is headed with the executing assembly's name and version and lists
            // each option with dashes. It is returned as a string through HelpText's conversion.
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var help = new HelpText()
            {
                Heading = new HeadingInfo(assemblyName.Name, assemblyName.Version.ToString()),
                AdditionalNewLineAfterOption = false,
                AddDashesToOption = true
            };

            help.AddOptions(this);
            return help;
        }
    }



}
