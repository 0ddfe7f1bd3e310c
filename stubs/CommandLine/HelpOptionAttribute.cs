// Stands in for CommandLine.HelpOptionAttribute of the 1.x command-line parser library:
// marks the method returning the usage text, shown on "--help" and when parsing fails.
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class HelpOptionAttribute : Attribute
    {
        public HelpOptionAttribute()
        {
            this.LongName = "help";
            this.HelpText = "Display this help screen.";
        }

        public string LongName { get; private set; }

        public string HelpText { get; private set; }
    }
}
