// Stands in for CommandLine.Text.HeadingInfo of the 1.x command-line parser library:
// the "program version" heading line of the usage text.
namespace CommandLine.Text
{
    public class HeadingInfo
    {
        private readonly string programName;
        private readonly string version;

        public HeadingInfo(string programName, string version)
        {
            this.programName = programName;
            this.version = version;
        }

        public static implicit operator string(HeadingInfo info)
        {
            return info.ToString();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(this.version) ? this.programName : this.programName + " " + this.version;
        }
    }
}
