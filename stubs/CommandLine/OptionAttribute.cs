// Stands in for CommandLine.OptionAttribute of the 1.x command-line parser library:
// marks a property that takes the value of "--longname value" (or "--longname=value").
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string longName)
        {
            this.LongName = longName;
        }

        public string LongName { get; private set; }

        public bool Required { get; set; }

        public string HelpText { get; set; }
    }
}
