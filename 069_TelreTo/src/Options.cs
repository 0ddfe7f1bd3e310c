/*
 * Declares the three required command-line values, the file to sign, the timestamp server and the
 * certificate thumbprint, which the parser fills in, plus the help text shown for them.
 */
namespace TelreTo
{
    using System.Reflection;
    using CommandLine;
    using CommandLine.Text;

    internal class Options
    {
        [Option("File", Required = true, HelpText = "Specifies file to be signed.")]
        public string File { get; set; }

        [Option("Timestamp", Required = true, HelpText = "Specifies timestamp server to be used.")]
        public string Timestamp { get; set; }

        [Option("Thumbprint", Required = true, HelpText = "Specifies certificate's thumbprint.")]
        public string Thumbprint { get; set; }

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

            // AddOptions reads the Option attributes of this instance to list each switch with its
            // help text, with dashes prefixed.
            helpText.AddOptions(this);

            return helpText;
        }
    }
}
