using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Txt
{
    /// <summary>
    /// Plain text: a document is written as the text of its paragraphs, one line each; a text is read as one
    /// paragraph a line.
    /// </summary>
    public class TxtFormatProvider : DocumentFormatProviderBase, ITextBasedDocumentFormatProvider
    {
        public override string Name
        {
            get { return "TxtFormatProvider"; }
        }

        public override IEnumerable<string> SupportedExtensions
        {
            get { return new string[] { ".txt" }; }
        }

        public override bool CanImport
        {
            get { return true; }
        }

        public override bool CanExport
        {
            get { return true; }
        }

        public RadDocument Import(string input)
        {
            RadDocument document = new RadDocument();
            Section section = new Section();
            document.Sections.Add(section);

            foreach (string line in input.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                Paragraph paragraph = new Paragraph();
                if (line.Length > 0)
                {
                    paragraph.Inlines.Add(new Span(line));
                }

                section.Blocks.Add(paragraph);
            }

            return document;
        }

        public new string Export(RadDocument document)
        {
            return string.Join(Environment.NewLine, document.EnumerateChildrenOfType<Paragraph>()
                .Select(paragraph => string.Concat(paragraph.EnumerateChildrenOfType<Span>().Select(span => span.Text))));
        }

        public override RadDocument Import(Stream input)
        {
            using (StreamReader reader = new StreamReader(input, Encoding.UTF8, true))
            {
                return this.Import(reader.ReadToEnd());
            }
        }

        public override void Export(RadDocument document, Stream output)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(this.Export(document));
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
