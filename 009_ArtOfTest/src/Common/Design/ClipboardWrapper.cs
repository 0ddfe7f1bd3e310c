/*
 * Wraps System.Windows.Forms.Clipboard calls in try/catch so that a clipboard failure shows an
 * error dialog instead of propagating to the caller. The methods share no state and can be called
 * in any order. Readers return a fallback value when the call throws: false, null or an empty
 * string.
 */
using System;
using ArtOfTest.Common.Design.UI;
using System.Windows.Forms;

namespace ArtOfTest.Common.Design
{
    public static class ClipboardWrapper
    {
        public static bool ContainsData(string format)
        {
            // Stays false when the query throws, so callers treat a failed check the same as
            // absent data.
            bool ret = false;
            try
            {
                ret= Clipboard.ContainsData(format);
             }
            catch (Exception ex)
            {
                // Any exception ends here, for example when another process holds the clipboard.
                // Only its message is shown, and nothing is rethrown.
                MessageBoxes.ShowErrorDialog("Unable to validate clipboard data. Error: " + ex.Message);
            }
            return ret;
        }

        public static void SetText(string text)
        {
            try
            {
                Clipboard.SetText(text);
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to copy a text to clipboard. Error: " + ex.Message);
            }
        }  

        /// <summary>
        /// The format argument chooses the text flavour stored, such as UnicodeText, Rtf or Html.
        /// </summary>
        public static void SetText(string text, TextDataFormat format)
        {
            try
            {
                Clipboard.SetText(text, format);
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to copy a text to clipboard. Error: " + ex.Message);
            }
        } 

        public static void SetData(string format, object data)
        {
            try
            {
                Clipboard.SetData(format, data);
             }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to copy a data to clipboard. Error: " + ex.Message);
            }
        }

        public static object GetData(string format)
        {
            // Returned unchanged when the read throws, the same value Clipboard.GetData gives when
            // the format is absent.
            object ret =null;
            
            try
            {
                ret = Clipboard.GetData(format);
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to get clipboard data. Error: " + ex.Message);
            }
            return ret;
        }

        public static void Clear()
        {
            try
            {
                Clipboard.Clear();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to clear clipboard. Error: " + ex.Message);
            }
        }
        /// <summary>
        /// A DataObject can carry several formats at once, so this places them all on the clipboard
        /// in one call.
        /// </summary>
        internal static void SetDataObject(DataObject data)
        {
            try
            {
                Clipboard.SetDataObject(data);
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to copy a data object to clipboard. Error: " + ex.Message);
            }
        }
        internal static string GetText()
        {
            // Returned when reading throws; Clipboard.GetText also yields an empty string when no
            // text is present.
            string ret = string.Empty;

            try
            {
                ret = Clipboard.GetText();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to get clipboard text. Error: " + ex.Message);
            }
            return ret;
        }
    }
}
