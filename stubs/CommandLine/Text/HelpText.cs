// Stands in for CommandLine.Text.HelpText of the 1.x command-line parser library: builds the
// usage text from a heading, lines before and after the options, and the options of an
// options object (required ones marked "Required.").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CommandLine.Text
{
    public class HelpText
    {
        private readonly List<string> preOptionsLines = new List<string>();
        private readonly List<string> postOptionsLines = new List<string>();
        private readonly List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();

        public string Heading { get; set; }

        public bool AdditionalNewLineAfterOption { get; set; }

        public bool AddDashesToOption { get; set; }

        public void AddPreOptionsLine(string value)
        {
            this.preOptionsLines.Add(value);
        }

        public void AddPostOptionsLine(string value)
        {
            this.postOptionsLines.Add(value);
        }

        public void AddOptions(object options)
        {
            var prefix = this.AddDashesToOption ? "--" : string.Empty;
            foreach (var option in Parser.GetOptionProperties(options.GetType()).Values)
            {
                var help = option.Required ? "Required. " + option.HelpText : option.HelpText;
                this.options.Add(new KeyValuePair<string, string>(prefix + option.LongName, help));
            }

            var helpMethod = Parser.GetHelpMethod(options.GetType());
            if (helpMethod != null)
            {
                this.options.Add(new KeyValuePair<string, string>(prefix + helpMethod.Value.Value.LongName, helpMethod.Value.Value.HelpText));
            }
        }

        public static implicit operator string(HelpText info)
        {
            return info.ToString();
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(this.Heading))
            {
                builder.AppendLine(this.Heading);
            }

            foreach (var line in this.preOptionsLines)
            {
                builder.AppendLine(line);
            }

            if (this.options.Count > 0)
            {
                builder.AppendLine();
                var width = this.options.Max(o => o.Key.Length);
                foreach (var option in this.options)
                {
                    builder.AppendLine("  " + option.Key.PadRight(width) + "    " + option.Value);
                    if (this.AdditionalNewLineAfterOption)
                    {
                        builder.AppendLine();
                    }
                }
            }

            foreach (var line in this.postOptionsLines)
            {
                builder.AppendLine(line);
            }

            return builder.ToString();
        }
    }
}
