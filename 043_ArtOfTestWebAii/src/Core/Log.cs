using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.EventsArgs;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Log file used by the tester to store information regarding its run.
    /// </summary>
    public class Log : IDisposable
    {
        #region Fields (8)

        /// <summary>
        /// Most recent captured images, at most six. Older ones are dropped from the front.
        /// </summary>
        List<Bitmap> _capturedBitmaps;
        /// <summary>
        /// Shared by all capture prefixes, and never reset.
        /// </summary>
        int _bitmapCounter = 0;
        private TextWriter _writer;
        StringBuilder _logString;
        private string _fileName = string.Empty;
        private string _logLocation = string.Empty;
        private bool disposed = false;

        private bool _createLogFile = false;

        private object _thisLock = new object();

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Log file constructor is internal. the log is created automatically on test
        /// initialization.
        /// </summary>
        /// <param name="logLocation">The location to create the log file into if needed.</param>
        /// <param name="fileNamePrefix">The file name prefix for log file and other captured data.</param>
        /// <param name="createLogFile">Flag indicating if to create actual log file if warranted.</param>
        internal Log(string logLocation, string fileNamePrefix, bool createLogFile)
        {
            // When createLogFile is false, the location and file name stay empty and no directory
            // is touched.
            _createLogFile = createLogFile;
            if (createLogFile)
            {
                if (string.IsNullOrEmpty(logLocation))
                {
                    // This throw sits outside the try, so it reaches the caller unwrapped.
                    throw new DirectoryNotFoundException("Log Location can't be null or empty.");
                }
                else
                {
                    try
                    {
                        DirectoryInfo tmpDir = new DirectoryInfo(logLocation);

                        _logLocation = logLocation;

                        if (!tmpDir.Exists)
                        {
                            tmpDir.Create();
                        }

                        // Example: prefix "Run" with time 14:05:09.1234567 becomes
                        // "Run_<date>_14_05_09.1234567.txt" once colons and slashes are replaced.
                        // The date part follows the current culture, and separators other than ':'
                        // and '/' are kept.
                        _fileName = fileNamePrefix + ":" + DateTime.Now.ToShortDateString() + ":" +
                            DateTime.Now.TimeOfDay.ToString() + ".txt";

                        // Remove colons and slashes.
                        _fileName = _fileName.Replace(":", "_");
                        _fileName = _fileName.Replace("/", "_");

                    }
                    catch (Exception ex)
                    {
                        // Any failure while preparing the directory or building the name is
                        // rethrown as IOException naming the location.
                        throw new IOException(string.Format("Error occurred creating the log file at '{0}'. Change Settings.LogLocation to solve that.", logLocation), ex);
                    }
                }
            }
            // Memory buffers are created whatever createLogFile is, so Text and captures work
            // without a file.
            _logString = new StringBuilder();
            _capturedBitmaps = new List<Bitmap>();
        }

        #endregion Constructors

        #region Events (1)

        /// <summary>
        /// Fired every time there is an added log entry.
        /// </summary>
        public event EventHandler<LogWriteEventArgs> LogWrite;

        #endregion Events

        #region Properties (3)

        /// <summary>
        /// Current Log File name.
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        /// <summary>
        /// Current Log Location
        /// </summary>
        public string LogLocation
        {
            get
            {
                return _logLocation;
            }
        }

        /// <summary>
        /// Full Log Text.
        /// </summary>
        public string Text
        {
            get
            {
                // Holds every formatted entry since construction, whether or not a file is
                // written.
                return _logString.ToString();
            }
        }

        #endregion Properties

        #region Methods (11)


        // Public Methods (9) 

        /// <summary>
        /// Writes a message to the log. This message would be captured if the tester
        /// caught an exception or a warning.
        /// </summary>
        /// <param name="type">Log type to specify warning/error/etc...</param>
        /// <param name="message">The message that would be written t othe log.</param>
        public void WriteLine(LogType type, string message)
        {
            WriteLineInternal(type, message);

            // The entry is already in memory, in the file and sent to LogWrite subscribers before
            // the exception is thrown, so an error is always recorded even though the caller gets
            // an exception.
            if (type == LogType.Error)
            {
                throw new LogErrorException(message);
            }
            else if (type == LogType.EventLog)
            {
                // EventLog.WriteEntry needs the event source to exist or rights to create it. If
                // it throws, the entry is already logged.
                EventLog.WriteEntry("Telerik Testing Framework", message);
            }
        }
        /// <summary>
        /// Log a normal trace message.
        /// </summary>
        /// <param name="message"></param>
        public void WriteLine(string message)
        {
            WriteLineInternal(LogType.Trace, message);
        }
        private void WriteLineInternal(LogType type, string message)
        {
            // Appends, lazy opening of the writer and the LogWrite event all run under this lock.
            // Handlers therefore run while it is held, and a handler that waits on another thread
            // writing to this log cannot complete.
            lock (_thisLock)
            {
                if (type == LogType.Error)
                {
                    TraceInfo.Error.WriteLine(message);
                }
                else
                {
                    TraceInfo.Uncategorized.WriteLine(message);
                }

                // Example: a Trace entry "done" becomes "[Trace] : done".
                string msg = string.Format("[{0}] : {1}",
                    type.ToString(), message);

                _logString.AppendLine(msg);

                if (_createLogFile)
                {
                    // The file is only created on the first entry. A log that never writes leaves
                    // no file. append is false, so an existing file with the same name is
                    // overwritten.
                    if (_writer == null)
                    {
                        _writer = new StreamWriter(Path.Combine(_logLocation, _fileName), false);
                    }

                    _writer.WriteLine(msg);

                    // Flushing after every entry keeps the file complete up to the last entry,
                    // even if the process ends without Dispose.
                    _writer.Flush();
                }

                // Subscribers get both the formatted line and the raw message.
                OnLogWriteLine(new LogWriteEventArgs(msg, message));
            }
        }

        #region Overloads (1)

        // Capture Desktop Overloads (1) 

        /// <summary>
        /// Captures a bitmap of the primary screen and save it to the harness' log location.
        /// </summary>
        public void CaptureDesktop()
        {
            CaptureDesktop("DesktopBitmap");
        }
        #endregion

        #region Overloads (1)

        // Capture Desktop Overloads (1) 

        /// <summary>
        /// Captures a bitmap of the primary screen and save it to the harness' log location. Specify the fileName.
        /// </summary>
        /// <param name="fileNamePrefix">Prefix of file name to be used when storing file into log folder.</param>
        public void CaptureDesktop(string fileNamePrefix)
        {
            CaptureDesktop(fileNamePrefix, false);
        }
        #endregion

        #region Overloads (1)

        // Capture Desktop Overloads (1) 

        /// <summary>
        /// Captures a bitmap of the primary screen and save it to the harness' log location.
        /// </summary>
        /// <param name="fileNamePrefix">Prefix of file name to be used when storing file into log folder.</param>
        /// <param name="overrideFile">Override file name if actual name was used by another capture.</param>
        public void CaptureDesktop(string fileNamePrefix, bool overrideFile)
        {
            Graphics gfxScreenshot = null;
            try
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;

                // The bitmap matches the primary screen's size, and the copy starts at the
                // screen's own Left/Top, which may be non-zero.
                Bitmap bmp = new Bitmap(bounds.Width, bounds.Height);
                gfxScreenshot = Graphics.FromImage(bmp);

                gfxScreenshot.CopyFromScreen(bounds.Left,
                    bounds.Top, 0, 0, bounds.Size);

                string messageImageCaptured = "Captured bitmap for Desktop";
                SaveImageToDisk(bmp, fileNamePrefix, messageImageCaptured, overrideFile);

            }
            catch (Exception ex)
            {
                // Capture failures are only traced and never reach the caller. This differs from
                // CaptureBrowser and CaptureWindow.
                TraceInfo.Uncategorized.WriteException(ex, null);
            }

            // This runs after the catch, so the Graphics is released whether or not the capture
            // failed. The bitmap itself goes on to the captured list.
            if (gfxScreenshot != null)
            {
                gfxScreenshot.Dispose();
            }
        }
        #endregion

        #region Overloads (3)

        // Capture Browser Overloads (3) 

        /// <summary>
        /// Captures a bitmap of the brower specified as it appear on screen currently and save it to the harness' log location.
        /// </summary>
        /// <param name="browserToCapture">The Browser instance to capture.</param>
        public void CaptureBrowser(Browser browserToCapture)
        {
            CaptureBrowser(browserToCapture, "BrowserBitmap", false);
        }
        #endregion

        #region Overloads (3)

        // Capture Browser Overloads (3) 

        /// <summary>
        /// Captures a bitmap of the brower specified as it appear on screen currently and save it to the harness' log location. Specify file name.
        /// </summary>
        /// <param name="browserToCapture">The Browser instance to capture.</param>
        /// <param name="fileNamePrefix">Prefix of file name to be used when storing file into log folder.</param>
        public void CaptureBrowser(Browser browserToCapture, string fileNamePrefix)
        {
            CaptureBrowser(browserToCapture, fileNamePrefix, false);
        }
        #endregion

        #region Overloads (3)

        // Capture Browser Overloads (3) 

        /// <summary>
        /// Captures a bitmap of the brower specified as it appear on screen currently and save it to the harness' log location.
        /// </summary>
        /// <param name="browserToCapture">The Browser instance to capture.</param>
        /// <param name="fileNamePrefix">Prefix of file name to be used when storing file into log folder.</param>
        /// <param name="overrideFile">Override file name if actual name was used by another capture.</param>
        public void CaptureBrowser(Browser browserToCapture, string fileNamePrefix, bool overrideFile)
        {
            string messageImageCaptured = string.Empty;

            // Exceptions from GetBitmap, or a null browser, propagate to the caller. Only a null
            // result is turned into a log entry.
            Bitmap image = browserToCapture.Window.GetBitmap();
            if (image != null)
            {
                messageImageCaptured =
                    string.Format("Captured bitmap for Browser '{0}' - ClientId: '{1}'",
                        browserToCapture.BrowserType.ToString(),
                        browserToCapture.ClientId);

                SaveImageToDisk(image, fileNamePrefix, messageImageCaptured, overrideFile);
            }
            else
            {
                WriteLine("Capture bitmap request failed. GetBitmap() returned null.");
            }
        }
        #endregion

        #region Overloads (2)

        // Capture Wpf Window Overloads (2) 

        /// <summary>
        /// Captures a bitmap of the wpfWindowt specified as it appear on screen currently and save it to the harness' log location.
        /// </summary>
        /// <param name="windowToCapture">The WpfWindow instance to capture.</param>
        /// <param name="fileNamePrefix">Prefix of file name to be used when storing file into log folder.</param>
        public void CaptureWindow(WpfWindow windowToCapture, string fileNamePrefix)
        {
            CaptureWindow(windowToCapture, fileNamePrefix, false);
        }
        #endregion

        #region Overloads (2)

        // Capture Wpf Window Overloads (2) 

        /// <summary>
        /// Captures a bitmap of the wpfWindowt specified as it appear on screen currently and save it to the harness' log location.
        /// </summary>
        /// <param name="windowToCapture">The WpfWindow instance to capture.</param>
        /// <param name="fileNamePrefix">Prefix of file name to be used when storing file into log folder.</param>
        /// <param name="overrideFile">Override file name if actual name was used by another capture.</param>
        public void CaptureWindow(WpfWindow windowToCapture, string fileNamePrefix, bool overrideFile)
        {
            string messageImageCaptured = string.Empty;

            Bitmap image = windowToCapture.Window.GetBitmap();
            if (image != null)
            {
                messageImageCaptured =
                    string.Format("Captured bitmap for Window '{0}' - ClientId: '{1}'",
                        windowToCapture.FriendlyName,
                        windowToCapture.ClientId);

                SaveImageToDisk(image, fileNamePrefix, messageImageCaptured, overrideFile);
            }
            else
            {
                WriteLine("Capture bitmap request failed. GetBitmap() returned null.");
            }
        }
        #endregion

        #endregion

        #region Private Methods (2) 

        private void SaveImageToDisk(Bitmap image, string fileNamePrefix, string msg, bool overrideFile)
        {
            if (_createLogFile)
            {
                // Example: prefix "DesktopBitmap" with counter 3 gives "DesktopBitmap3.png" in the
                // log folder. One counter is shared by every prefix, so numbers can skip within a
                // single prefix.
                string fullImageName = Path.Combine(_logLocation, fileNamePrefix + _bitmapCounter.ToString() + ".png");

                // With overrideFile true, any existing file with this name is replaced by Save.
                if (overrideFile == false)
                {
                    while (File.Exists(fullImageName) == true)
                    {
                        _bitmapCounter++;
                        fullImageName = Path.Combine(_logLocation, fileNamePrefix + _bitmapCounter.ToString() + ".png");
                    }
                }

                image.Save(fullImageName, ImageFormat.Png);

                string message = msg + string.Format(" - file:'{0}'",
                    fullImageName);

                // Saved captures are logged as Trace entries, so they also raise LogWrite.
                this.WriteLine(message);
            }
            else
            {
                WriteLine("Image not captured to disk. CreateLogFile is set to 'false'.");
            }
            // The image is kept in memory even when nothing was written to disk.
            AddImageToCapturedBitmaps(image);
            // The counter advances after every capture, whether or not a file was saved.
            _bitmapCounter++;
        }
        private void OnLogWriteLine(LogWriteEventArgs e)
        {
            // Make a temporary copy of the event to avoid possibility of
            // a race condition if the last subscriber unsubscribes
            // immediately after the null check and before the event is raised.
            EventHandler<LogWriteEventArgs> handler = LogWrite;

            // Event will be null if there are no subscribers.
            if (handler != null)
            {
                // Use the () operator to raise the event.
                handler(this, e);
            }
        }
        private void AddImageToCapturedBitmaps(Bitmap image)
        {
            // keep the most recent captures in memory.
            if (_capturedBitmaps.Count > 5)
            {
                _capturedBitmaps.RemoveAt(0);
            }

            _capturedBitmaps.Add(image);
        }

        #endregion Methods

        #region IDisposable Members

        /// <summary>
        /// Disposes the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The writer is already closed, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless.
            if (!disposed)
            {
                // The writer is touched only on an explicit Dispose. A finalizer must not use
                // other managed objects, which may already be finalized.
                if (disposing)
                {
                    // Dispose the writer.
                    if (_writer != null)
                    {
                        _writer.Flush();
                        _writer.Close();
                        _writer.Dispose();
                    }
                }
                // Indicate that the object is disposed.
                disposed = true;
            }
        }

        ~Log()
        {
            // Passes false so the writer is left alone during finalization.
            Dispose(false);
        }
        #endregion
    }
}
