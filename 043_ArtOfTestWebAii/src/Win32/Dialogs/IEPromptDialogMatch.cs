/*
 * Recognises an Internet Explorer prompt dialog through Win32 by looking up its child controls by
 * dialog item ID and checking their window class names. A static constructor also builds
 * TITLE_REGEX from a localised title format. On success only the OK button is wrapped; the edit
 * and Cancel controls are only checked.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Win32.NativeMethods;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class IEPromptDialogMatch
    {
        public const int EDIT_ID = 8133;
        /// <summary>
        /// 1 and 2 are the standard Win32 IDOK and IDCANCEL dialog item IDs.
        /// </summary>
        public const int OK_BUTTON_ID = 1;
        public const int CANCEL_BUTTON_ID = 2;

        public static readonly string USUAL_TITLE;
        
        private bool _success;
        private Button _okButton;

        
        public static readonly Regex TITLE_REGEX;

        static IEPromptDialogMatch()
        {
            USUAL_TITLE = "Explorer User Prompt";
            string format = MUI.GetString(Path.Combine(MUI.MUIDirectory, "mshtml.dll.mui"), 8134, "%s needs some information");
            // Each %s becomes .+ so the pattern matches any text in that spot. For example, "%s
            // needs some information" becomes ".+ needs some information".
            format = format.Replace("%s", ".+");
            TITLE_REGEX = new Regex(format);
        }

        public IEPromptDialogMatch(Window dialog)
        {
            HWND hEdit = (HWND)User32.GetDlgItem(dialog.Handle, EDIT_ID);
            // A null handle means the dialog has no item with that ID; a wrong class name means
            // the ID belongs to another kind of control.
            if (hEdit.IsNull || hEdit.ClassName != "Edit") return;

            HWND hOk = (HWND)User32.GetDlgItem(dialog.Handle, OK_BUTTON_ID);
            if (hOk.IsNull || hOk.ClassName != "Button") return;

            HWND hCancel = (HWND)User32.GetDlgItem(dialog.Handle, CANCEL_BUTTON_ID);
            if (hCancel.IsNull || hCancel.ClassName != "Button") return;

            _success = true;
            // The Button is built from the dialog and the ID, not from the handle found above.
            _okButton = new Button(dialog, OK_BUTTON_ID);
        }

        public bool Success { get { return _success; } }
        public Button OkButton { get { return _okButton; } }
    }
}
