/*
 * Binding list of log entries that writes the entry named by each ListChanged event to
 * DesignCanvasLog.txt. The file sits in a folder read once from the registry at construction. Each
 * write is appended, preceded by three line breaks, and stamped with the local time, component,
 * entry type and message.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// A list of log entries that appends every changed entry to a log file for debugging purposes.
    /// </summary>
    internal class LogEntriesList : BindingList<LogEntry>
    {
        const string CrLf = "\r\n";
        string _logPath = null;

        public LogEntriesList()
        {
            _logPath = GetLogPath();
            this.ListChanged += LogEntriesList_ListChanged;

        }

        void LogEntriesList_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Any failure, such as an unwritable file or an event whose NewIndex points at no
                // entry, is swallowed, so logging never disturbs the list.
                File.AppendAllText(Path.Combine(_logPath, "DesignCanvasLog.txt"),
                    CrLf + CrLf + CrLf
                    + DateTime.Now.ToString() + " - "
                    + "Component: " + this[e.NewIndex].Component.ToString()
                    + CrLf + "EntryType: " + this[e.NewIndex].EntryType.ToString()
                    + CrLf + "Message: " + this[e.NewIndex].Message);
            }
            catch { }
        }

        string GetLogPath()
        {
            try
            {
                if (!string.IsNullOrEmpty(_logPath)) return _logPath;
                // A missing key leaves rk null and the catch returns an empty string. Either way,
                // an empty folder makes Path.Combine yield a bare file name in the current
                // directory.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ArtOfTest");
                if (rk.GetValue("LogFolder") != null)
                {
                    _logPath = rk.GetValue("LogFolder").ToString();
                }
                else
                {
                    _logPath = string.Empty;
                }
                return _logPath;
            }
            catch
            {
                return string.Empty;
            }
        }

    }
}
