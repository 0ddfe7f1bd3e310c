using System.IO;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// The framework's resources that SilverlightUtils puts into a Silverlight package. The in-app agent
    /// (ArtOfTest.SLExtension.dll, part 061) is not embedded in this build: it is read from the file of that
    /// name beside this assembly. When the file is missing, the read throws a FileNotFoundException, which
    /// AppendAutomationExtension treats as an IOException and returns the package unmodified.
    /// </summary>
    internal static class Resources
    {
        internal static byte[] ArtOfTest_SLExtension
        {
            get
            {
                string folder = Path.GetDirectoryName(typeof(Resources).Assembly.Location);
                return File.ReadAllBytes(Path.Combine(folder, "ArtOfTest.SLExtension.dll"));
            }
        }
    }
}
