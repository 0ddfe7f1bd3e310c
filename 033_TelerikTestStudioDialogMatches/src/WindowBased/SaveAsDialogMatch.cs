/*
 * Recognises a Save As dialog by enumerating the child windows of the given native window. Each
 * child is classified by its class name and the number GetWindowLong returns at index -12, filling
 * the save button, cancel button, address toolbar and file name edit box slots. The buttons and
 * the toolbar must be present after the first pass. If the edit box is still missing, up to four
 * more passes look only for it, each after a 50 ms pause, so about 200 ms of sleep at most.
 * Success is set only once all four slots are filled.
 */
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Win32;
using System;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using System.Threading;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.WindowBased
{
    class SaveAsDialogMatch : ISaveAsDialogMatch
    {
        public SaveAsDialogMatch(Window dialog)
        {
            if (dialog == null)
            {
                return;
            }

            NativeMethods.User32.EnumChildWindows(dialog.Handle,
                (nint handle, int lParam) =>
                {
                    Window wnd = new Window(handle);

                    uint id = NativeMethods.User32.GetWindowLong(handle, -12);

                    if (wnd.ClassName == "Button" && id == 1u)
                    {
                        SaveButton = new Button(dialog, 1);
                    }
                    else if (wnd.ClassName == "Button" && id == 2u)
                    {
                        CancelButton = new Button(dialog, 2);
                    }
                    else if (wnd.ClassName == "ToolbarWindow32" && id == 1001u)
                    {
                        AddressToolbar = wnd;
                    }
                    else if (wnd.ClassName == "Edit" && id == 1001u)
                    {
                        FileNameEdit = wnd;
                    }

                    return true;
                },
                IntPtr.Zero);

            // FileNameEdit is left out of this check because the retry loop below gives it more
            // time to appear.
            if (SaveButton == null || CancelButton == null || AddressToolbar == null)
            {
                return;
            }

            int tries = 0;

            // tries goes from 0 to 4, so there are at most four extra passes; once a pass finds
            // the edit box, the loop ends at the next test.
            while (FileNameEdit == null && tries < 4)
            {
                tries++;
                Thread.Sleep(50);

                // This pass looks only for the edit box; the other slots keep what the first pass
                // found.
                NativeMethods.User32.EnumChildWindows(dialog.Handle,
                    (nint handle, int lParam) =>
                    {
                        Window wnd = new Window(handle);

                        uint id = NativeMethods.User32.GetWindowLong(handle, -12);

                        if (wnd.ClassName == "Edit" && id == 1001u)
                        {
                            FileNameEdit = wnd;
                        }

                        return true;
                    },
                    IntPtr.Zero);
            }

            if (FileNameEdit == null)
            {
                return;
            }

            Success = true;
        }

        public Window FileNameEdit { get; private set; }
        public Window AddressToolbar { get; private set;}
        public Button CancelButton { get; private set;}
        public Button SaveButton { get; private set;}
        public bool Success { get; private set;}
    }
}
