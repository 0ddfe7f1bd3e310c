/*
 * Lets the user pick a .pdf file and shows it in the viewer. Execute opens a read stream on the
 * chosen file and passes it to OpenDocument. OpenDocument wraps the stream in a PdfDocumentSource
 * built with the viewer's DefaultImportSettings and assigns that source as the viewer's
 * DocumentSource.
 */
using System;
using System.IO;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class OpenPdfDocumentCommand : FixedDocumentViewerCommandBase
    {
        public OpenPdfDocumentCommand(FixedDocumentViewerBase viewer)
            : base(viewer) { }

        public override async void Execute(object parameter)
        {
            FileOpenPicker filePicker = new FileOpenPicker()
            {
                SuggestedStartLocation = PickerLocationId.ComputerFolder
            };
            filePicker.FileTypeFilter.Add(".pdf");

            Win32.WinUIConversionUtil.InitFileOpenPicker(filePicker);

            StorageFile storageFile = await filePicker.PickSingleFileAsync();

            if (storageFile != null)
            {
                var stream = await storageFile.OpenStreamForReadAsync();
                OpenDocument(stream, this.Viewer);
            }
        }

        internal static void OpenDocument(System.IO.Stream stream, FixedDocumentViewerBase viewer)
        {
            PdfDocumentSource source = new PdfDocumentSource(
                                                stream, viewer.DefaultImportSettings);
            // The stream is closed from the Loaded handler rather than here, so it stays open for
            // the source until loading has finished.
            source.Loaded += (s, e) =>
            {
                stream.Close();
            };

            viewer.DocumentSource = source;
        }
    }
}
