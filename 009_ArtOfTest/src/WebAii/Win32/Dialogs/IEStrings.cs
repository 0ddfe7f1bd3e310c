/*
 * Loads localized Internet Explorer and file-dialog text from MUI resource files, with English
 * defaults as fallbacks, and turns some of it into regular-expression patterns for matching
 * download notifications. Every value is a static readonly field filled once when the class is
 * first used; static field initializers run in textual order before the static constructor, which
 * sets Open. GetDefaultDownloadPath reads the current user's download folder from the registry and
 * falls back to the Documents folder.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Resources;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    public class IEStrings
    {
        #region MUI Path

        /// <summary>
        /// Declared first so that it is already set when the later initializers read it.
        /// </summary>
        public static readonly string IeFrameMuiPath =
            System.IO.Path.Combine(ArtOfTest.Common.MUI.MUIDirectory, "ieframe.dll.mui"); 

        #endregion

        public static readonly string WindowsInternetExplorer = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 726, "Windows Internet Explorer");

        public static readonly string SaveAsTitle =
            ArtOfTest.Common.MUI.GetString(System.IO.Path.Combine(ArtOfTest.Common.MUI.MUIDirectory, "comdlg32.dll.mui"),
            385, "Save As");

        /// <summary>
        /// Accelerator ampersands are removed so the text matches the visible caption, for example
        /// "&amp;Save" becomes "Save".
        /// </summary>
        public static readonly string Run = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 53331, "&Run").Replace("&", string.Empty);
        /// <summary>
        /// Set in the static constructor, because the button text has to be cut out of a longer
        /// string.
        /// </summary>
        public static readonly string Open;
        public static readonly string Save = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 53328, "&Save").Replace("&", string.Empty);
        public static readonly string SaveAs = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 53423, "Save &as").Replace("&", string.Empty);
        public static readonly string Cancel = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 54066, "Cancel");

        public static readonly string Close = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 12719, "Close");

        public static readonly string RunningSecurityScan = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 53807, "Running security scan");

        public static readonly string DownloadHasCompleted = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath,
            53764, "The %1 download has completed.");

        /// <summary>
        /// Turns the message into a regex with a named capture; for example "The report.pdf
        /// download has completed." captures fileName "report.pdf".
        /// </summary>
        public static readonly string DownloadHasCompletedPattern = DownloadHasCompleted.Replace("%1", "(?<fileName>.+)");
        /// <summary>
        /// Must match the group name inserted into DownloadHasCompletedPattern.
        /// </summary>
        public static readonly string DownloadHasCompletedGroup = "fileName";

        /// <summary>
        /// The site placeholder becomes ".+", so the pattern accepts any non-empty site text.
        /// </summary>
        public static readonly string DownloadingFromSitePattern = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath,
            613, "Downloading from site: %s").Replace("%s", ".+");

        /// <summary>
        /// The start of the notification bar's text while a file downloads: the message without its site.
        /// </summary>
        public static readonly string DownloadingFromSiteStripped = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath,
            613, "Downloading from site: %s").Replace("%s", string.Empty);

        /// <summary>
        /// Tracing the default text: the first Replace gives ".+of %2 downloaded\t%3", the second
        /// gives ".+of .+ downloaded\t%3", and the last gives ".+of .+ downloaded".
        /// </summary>
        public static readonly string PercentDownloadedPattern = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath,
            53769, "%1!d!%% of %2 downloaded\t%3").Replace("%1!d!%% ", ".+").Replace("%2", ".+").Replace("\t%3", string.Empty);

        static IEStrings()
        {
            // The button text is followed by its explanation after the first line break.
            string consolidatedString = ArtOfTest.Common.MUI.GetString(IeFrameMuiPath, 53421, "&Open \nThe file won't be saved automatically.").Replace("&", string.Empty);
            // Without a line break the whole string is used. The default text gives "Open " with
            // its trailing space kept.
            int idx = consolidatedString.IndexOf("\n");
            Open = idx >= 0 ? consolidatedString.Substring(0, idx) : consolidatedString;
        }

        public static string GetDefaultDownloadPath()
        {
            try
            {
                // A missing key or value makes this line throw, and the empty catch then sends
                // control to the fallback.
                object downloadDirectory = Registry.CurrentUser.OpenSubKey(
                    @"SOFTWARE\Microsoft\Internet Explorer\Main").GetValue("Default Download Directory");
                return downloadDirectory.ToString();
            }
            catch { }
            // The fallback is the current user's Documents folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
    }
}
