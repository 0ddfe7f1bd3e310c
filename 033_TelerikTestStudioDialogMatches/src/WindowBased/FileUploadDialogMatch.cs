/*
 * Recognises a file upload dialog by enumerating every child window of the given native window.
 * Each child is classified by its class name and the number GetWindowLong returns for it at index
 * -12. Children that fit become the open button, the cancel button, the address toolbar or the
 * file name edit box, and a later child that fits a slot replaces an earlier one. The match
 * succeeds only if all four slots are filled after the enumeration.
 */
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Win32;
using System;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.WindowBased
{
    class FileUploadDialogMatch : IFileUploadDialogMatch
    {
        public FileUploadDialogMatch(Window dialog)
        {
            if (dialog == null)
            {
                return;
            }

            NativeMethods.User32.EnumChildWindows(dialog.Handle,
                (nint handle, int lParam) =>
                {
                    Window wnd = new Window(handle);

                    // This number is compared with 1, 2, 1001, 1148 and 1152 below to tell the
                    // controls apart; a window that matches none of the tests is ignored.
                    uint id = NativeMethods.User32.GetWindowLong(handle, -12);

                    if (wnd.ClassName == "Button" && id == 1u)
                    {
                        // The button is built from the parent dialog and the number, not from the
                        // child handle.
                        OpenButton = new Button(dialog, 1);
                    }
                    else if (wnd.ClassName == "Button" && id == 2u)
                    {
                        CancelButton = new Button(dialog, 2);
                    }
                    else if (wnd.ClassName == "ToolbarWindow32" && id == 1001u)
                    {
                        AddressToolbar = wnd;
                    }
                    else if (wnd.ClassName == "Edit")
                    {
                        if (
                            id == 1148u ||
                            id == 1152u)
                        {
                            FileNameEdit = wnd;
                        }
                    }

                    // Returning true keeps the enumeration going, so every child window is
                    // checked.
                    return true;
                },
                IntPtr.Zero);

            if (OpenButton == null || CancelButton == null || FileNameEdit == null || AddressToolbar == null)
            {
                return;
            }

            Success = true;
        }

        public Window FileNameEdit { get; private set; }
        public Window AddressToolbar { get; private set; }
        public Button CancelButton { get; private set; }
        public Button OpenButton { get; private set; }
        public bool Success { get; private set; }
    }
}
