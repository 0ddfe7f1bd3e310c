/*
 * Supplies font bytes to the PDF export by reading the TrueType file named after the requested
 * family from the system Fonts folder; ExportHelper installs it only while a PDF is written.
 */
using System;
using System.IO;
using System.Linq;
using Telerik.Windows.Documents.Core.Fonts;
using Telerik.Windows.Documents.Extensibility;

namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    class FontsProvider : FontsProviderBase
    {
        public override byte[] GetFontData(FontProperties fontProperties)
        {
            // Example: family "Arial" is looked up as Arial.ttf; the folder match ignores case,
            // and a missing file returns null.
            var fontFileName = fontProperties.FontFamilyName + ".ttf";
            var folderName = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            var path = Path.Combine(folderName, fontFileName);
            var directory = new DirectoryInfo(folderName);
            var isInFonts = directory.GetFiles("*.ttf").Any(s => s.Name.Equals(fontFileName, StringComparison.InvariantCultureIgnoreCase));

            if (isInFonts)
            {
                using(var fileStream = File.OpenRead(path))
                {
                    using (MemoryStream memory = new MemoryStream())
                    {
                        fileStream.CopyTo(memory);
                        return memory.ToArray();
                    }
                }
            }

            return null;
        }
    }
}
