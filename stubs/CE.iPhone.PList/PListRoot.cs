// Stands in for CE.iPhone.PList's PListRoot and PListFormat (the iPhone plist library, not served by the
// package registry): loads a property list file (binary, XML or ASCII) and saves it as binary or XML, through
// the plist-cil parser and writers.
using System.IO;
using Claunia.PropertyList;

namespace CE.iPhone.PList
{
    public enum PListFormat
    {
        Binary,
        Xml
    }

    /// <summary>
    /// A property list file: its root element (a PListDict for preference files).
    /// </summary>
    public class PListRoot
    {
        public IPListElement Root { get; set; }

        public static PListRoot Load(string fileName)
        {
            return new PListRoot { Root = PListConvert.FromNative(PropertyListParser.Parse(fileName)) };
        }

        public void Save(string fileName, PListFormat format)
        {
            NSObject native = PListConvert.ToNative(Root);
            // File.Create empties the file first: the writers' own file overloads leave the tail of
            // a longer old file behind.
            using (FileStream stream = File.Create(fileName))
            {
                if (format == PListFormat.Binary)
                {
                    PropertyListParser.SaveAsBinary(native, stream);
                }
                else
                {
                    PropertyListParser.SaveAsXml(native, stream);
                }
            }
        }
    }
}
