/*
 * Holds the command-line options filled in by the CommandLine library, turns the directory,
 * distribution file and optional output file into absolute paths, reports whether an output file
 * was given, and builds the help text. The help text says that leaving out the output file
 * produces a distribution XML, and giving it runs a validation.
 */
namespace DistributionValidator
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using CommandLine;
    using CommandLine.Text;

    internal class Options
    {
        [Option("directory", Required = true, HelpText = "Directory to be processed.")]
        public string Directory { get; set; }

        [Option("trial", HelpText = "Considers distribution directory a trial distribution.")]
        public bool TrialDistribution { get; set; }

        [Option("distributionfile", Required = true, HelpText = "Distribution file to be read/written.")]
        public string DistributionFile { get; set; }

        [Option("outputfile", HelpText = "Output file to be written to.")]
        public string OutputFile { get; set; }

        [Option("companyname", HelpText = "Company name.")]
        public string CompanyName { get; set; }

        [Option("copyrightstring", HelpText = "Copyright string.")]
        public string CopyrightString { get; set; }

        /// <summary>
        /// The library splits this argument's value on semicolons, so "a=1;b=2" yields two entries.
        /// </summary>
        [OptionList("versions", Separator = ';', HelpText = "Specify versions, separated by a semi colon.")]
        public IList<string> Versions { get; set; }

        public void InitializePaths()
        {
            // Both options are required, so they are resolved without a check; a relative value
            // such as "dist" becomes an absolute path under the current working directory.
            this.Directory = Path.GetFullPath(this.Directory);
            this.DistributionFile = Path.GetFullPath(this.DistributionFile);
            // The output file is optional, so it is resolved only when a value was given.
            if (!string.IsNullOrEmpty(this.OutputFile))
            {
                this.OutputFile = Path.GetFullPath(this.OutputFile);
            }
        }

        public bool HasSpecifiedOutputFile()
        {
            return !string.IsNullOrEmpty(this.OutputFile);
        }

        /// <summary>
        /// The library calls the method marked with this attribute to get help text; the HelpText
        /// object is returned through its conversion to string.
        /// </summary>
        [HelpOption]
        public string GetUsage()
        {
            var assemblyName = Assembly.GetExecutingAssembly().GetName();
            var helpText = new HelpText
            {
                Heading = new HeadingInfo(assemblyName.Name, assemblyName.Version.ToString()),
                AdditionalNewLineAfterOption = false,
                AddDashesToOption = true
            };

            helpText.AddPreOptionsLine(string.Format("{0}USAGE NOTE:", Environment.NewLine));
            helpText.AddPreOptionsLine(string.Format("If you omit \"outputfile\" argument, {0} will generate distribution xml (\"companyname\" and \"copyrightstring\" are not required), otherwise distribution validation will be performed.", assemblyName.Name));
            helpText.AddOptions(this);
            return helpText;
        }
    }
}
