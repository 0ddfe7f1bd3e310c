/*
 * Writes a package's nuspec to disk. It runs Format on the formatter, creates the target folder
 * when missing, then saves the document with tab indentation, overwriting any existing file.
 */
using NuspecGenerator.Packages;
using System.Xml;

namespace NuspecGenerator
{
    public static class NugetPackageWriter
    {
        public static void Write(string path, INugetPackageFormatter nugetPackageFormatter)
        {
            nugetPackageFormatter.Format();

            FileSystemHelpers helper = new FileSystemHelpers();
            helper.CreateContainingDirectory(path);

            // A null encoding makes XmlTextWriter write UTF-8.
            using (XmlTextWriter xmltextWriter = new XmlTextWriter(path, null))
            {
                xmltextWriter.Formatting = Formatting.Indented;
                xmltextWriter.IndentChar = '\t';
                nugetPackageFormatter.Nuspec.Save(xmltextWriter);
            }
        }


    }
}
