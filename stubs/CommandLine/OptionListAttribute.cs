// Stands in for CommandLine.OptionListAttribute of the 1.x command-line parser library:
// an option whose value is split at Separator into an IList<string>.
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class OptionListAttribute : OptionAttribute
    {
        public OptionListAttribute(string longName)
            : base(longName)
        {
            this.Separator = ':';
        }

        public char Separator { get; set; }
    }
}
