/*
 * Saves the loaded document to a .pdf file the user chooses, then reloads the viewer from that
 * file. Execute returns early when there is no document and shows a save picker. It writes the
 * file through Viewer.TrySavePdf and completes the CachedFileManager update. It then reopens the
 * file through OpenPdfDocumentCommand.OpenDocument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class SaveAsPdfDocumentCommand : FixedDocumentViewerCommandBase
    {
        public SaveAsPdfDocumentCommand(FixedDocumentViewerBase viewer)
            : base(viewer) { }

        public override bool CanExecuteOverride(object parameter)
        {
            return this.Viewer.Document != null;
        }

        public override async void Execute(object parameter)
        {
            if (!this.CanExecute(parameter))
            {
                return;
            }

            FileSavePicker savePicker = new FileSavePicker()
            {
                SuggestedStartLocation = PickerLocationId.DocumentsLibrary
            };
            savePicker.FileTypeChoices.Add("Pdf", new List<string>() { ".pdf" });

            Win32.WinUIConversionUtil.InitFileOpenPicker(savePicker);

            StorageFile storageFile = await savePicker.PickSaveFileAsync();
            if (storageFile != null)
            {
                // Holds back updates to the file by other apps or providers until
                // CompleteUpdatesAsync is called below.
                CachedFileManager.DeferUpdates(storageFile);

                var stream = await storageFile.OpenStreamForWriteAsync();
                if (stream != null)
                {
                    bool succeeded = this.Viewer.TrySavePdf(stream);
                    // The write stream is disposed before CompleteUpdatesAsync, so writing has
                    // ended by the time the update is reported.
                    stream.Dispose();

                    global::Windows.Storage.Provider.FileUpdateStatus status =
                        await CachedFileManager.CompleteUpdatesAsync(storageFile);

                    // The file is reloaded only if TrySavePdf succeeded and the update finished,
                    // possibly under a new name. Any other status leaves the current document on
                    // screen.
                    if (succeeded && (status == global::Windows.Storage.Provider.FileUpdateStatus.Complete ||
                        status == global::Windows.Storage.Provider.FileUpdateStatus.CompleteAndRenamed))
                    {
                        // The write stream is already closed at this point; the new read
                        // stream is closed by OpenDocument once loaded.
                        stream = await storageFile.OpenStreamForReadAsync();
                        OpenPdfDocumentCommand.OpenDocument(stream, this.Viewer);
                    }
                }
            }
        }
    }
}
