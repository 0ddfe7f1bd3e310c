/*
 * Adapts SuperSocket's ILog interface so that messages from the socket server go to the ArtOfTest
 * WebSocket trace. Each of the five levels has the same seven overloads. Plain and
 * caller-formatted messages go to WriteLine together with the shared template. Overloads that take
 * an exception build the whole line with string.Format first and hand it to ReportException along
 * with the exception. An instance holds only a name, set once, and has no mutable state.
 */
#region 1 using

using System;
using SuperSocket.SocketBase.Logging;

#endregion

namespace Telerik.TestingFramework.Hosts.Manager.SocketLogging
{
    class TestStudioSocketLog : ILog
    {
        #region Fields

        /// <summary>
        /// Renders as name, bracketed level, then message: a log named Server calling
        /// Debug("started") produces "Server:[DEBUG]: started". In the exception overloads
        /// string.Format turns a null message into empty text.
        /// </summary>
        const string MessageTemplate = "{0}:[{1}]: {2}";
        /// <summary>
        /// Level tags are inserted as {1}; the warning level is spelled out in full as WARNING.
        /// </summary>
        const string DebugCategory = "DEBUG";
        const string ErrorCategory = "ERROR";
        const string FatalCategory = "FATAL";
        const string InfoCategory = "INFO";
        const string WarningCategory = "WARNING";

        /// <summary>
        /// Set once by the constructor and written as {0} of every line, so lines from different
        /// logs can be told apart.
        /// </summary>
        readonly string LogName;
        /// <summary>
        /// Neither flag is assigned anywhere in this class, so both keep their default of false.
        /// </summary>
        readonly bool isDebugEnabled;
        readonly bool isWarnEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// The name is stored as given, with no null check; a null name formats as empty text in
        /// the exception overloads.
        /// </summary>
        public TestStudioSocketLog(string name)
        {
            this.LogName = name;
        }

        #endregion

        #region ILog implementation

        #region IsDebugEnabled

        /// <summary>
        /// Reports false because isDebugEnabled is never set, yet the Debug methods below do not
        /// consult this flag and write whenever they are called.
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return this.isDebugEnabled; }
        }

        #endregion

        #region IsInfoEnabled

        /// <summary>
        /// Fixed at false, yet Info and InfoFormat still write when invoked, since no method here
        /// checks any Is*Enabled property.
        /// </summary>
        public bool IsInfoEnabled
        {
            get { return false; }
        }

        #endregion

        #region IsWarnEnabled

        public bool IsWarnEnabled
        {
            get { return this.isWarnEnabled; }
        }

        #endregion

        #region IsErrorEnabled

        /// <summary>
        /// Error and Fatal are the only levels reported as enabled.
        /// </summary>
        public bool IsErrorEnabled
        {
            get { return true; }
        }

        #endregion

        #region IsFatalEnabled

        public bool IsFatalEnabled
        {
            get { return true; }
        }

        #endregion

        #region Debug methods

        /// <summary>
        /// The raw message object is passed as the {2} argument, which leaves its rendering to
        /// WriteLine.
        /// </summary>
        public void Debug(object message)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, DebugCategory, message);
        }

        /// <summary>
        /// The full line is built here with string.Format so that ReportException receives ready
        /// text. Braces inside the message are not parsed, because the message is an argument and
        /// not the format.
        /// </summary>
        public void Debug(object message, Exception exception)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.ReportException(exception, string.Format(MessageTemplate, LogName, DebugCategory, message));
        }

        /// <summary>
        /// The caller's format is expanded first and the result becomes {2}. string.Format throws
        /// FormatException if the format names an index beyond its arguments, for example "{1}"
        /// with only arg0.
        /// </summary>
        public void DebugFormat(string format, object arg0)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, DebugCategory, string.Format(format, arg0));
        }

        public void DebugFormat(string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, DebugCategory, string.Format(format, args));
        }

        /// <summary>
        /// The provider affects only the caller's format; the outer template is passed to WriteLine
        /// without it.
        /// </summary>
        public void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, DebugCategory, string.Format(provider, format, args));
        }

        public void DebugFormat(string format, object arg0, object arg1)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, DebugCategory, string.Format(format, arg0, arg1));
        }

        public void DebugFormat(string format, object arg0, object arg1, object arg2)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, DebugCategory, string.Format(format, arg0, arg1, arg2));
        }

        #endregion

        #region Error methods

        /// <summary>
        /// The Error overloads mirror the Debug ones except for the ERROR tag, so a change to one
        /// level's pattern has to be repeated in all five.
        /// </summary>
        public void Error(object message)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, ErrorCategory, message);
        }

        public void Error(object message, Exception exception)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.ReportException(exception, string.Format(MessageTemplate, LogName, ErrorCategory, message));
        }

        public void ErrorFormat(string format, object arg0)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, ErrorCategory, string.Format(format, arg0));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, ErrorCategory, string.Format(format, args));
        }

        public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, ErrorCategory, string.Format(provider, format, args));
        }

        public void ErrorFormat(string format, object arg0, object arg1)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, ErrorCategory, string.Format(format, arg0, arg1));
        }

        public void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, ErrorCategory, string.Format(format, arg0, arg1, arg2));
        }

        #endregion

        #region Fatal methods

        /// <summary>
        /// Fatal output differs from Error only in its FATAL tag; nothing here stops the process or
        /// rethrows.
        /// </summary>
        public void Fatal(object message)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, FatalCategory, message);
        }

        public void Fatal(object message, Exception exception)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.ReportException(exception, string.Format(MessageTemplate, LogName, FatalCategory, message));
        }

        public void FatalFormat(string format, object arg0)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, FatalCategory, string.Format(format, arg0));
        }

        public void FatalFormat(string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, FatalCategory, string.Format(format, args));
        }

        public void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, FatalCategory, string.Format(provider, format, args));
        }

        public void FatalFormat(string format, object arg0, object arg1)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, FatalCategory, string.Format(format, arg0, arg1));
        }

        public void FatalFormat(string format, object arg0, object arg1, object arg2)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, FatalCategory, string.Format(format, arg0, arg1, arg2));
        }

        #endregion

        #region Info methods

        public void Info(object message)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, InfoCategory, message);
        }

        /// <summary>
        /// The exception is reported at INFO level even though IsInfoEnabled returns false.
        /// </summary>
        public void Info(object message, Exception exception)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.ReportException(exception, string.Format(MessageTemplate, LogName, InfoCategory, message));
        }

        public void InfoFormat(string format, object arg0)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, InfoCategory, string.Format(format, arg0));
        }

        public void InfoFormat(string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, InfoCategory, string.Format(format, args));
        }

        public void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, InfoCategory, string.Format(provider, format, args));
        }

        public void InfoFormat(string format, object arg0, object arg1)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, InfoCategory, string.Format(format, arg0, arg1));
        }

        public void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, InfoCategory, string.Format(format, arg0, arg1, arg2));
        }

        #endregion

        #region Warn methods

        /// <summary>
        /// Warnings are written under WARNING regardless of IsWarnEnabled, which reports false.
        /// </summary>
        public void Warn(object message)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, WarningCategory, message);
        }

        public void Warn(object message, Exception exception)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.ReportException(exception, string.Format(MessageTemplate, LogName, WarningCategory, message));
        }

        public void WarnFormat(string format, object arg0)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, WarningCategory, string.Format(format, arg0));
        }

        public void WarnFormat(string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, WarningCategory, string.Format(format, args));
        }

        public void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, WarningCategory, string.Format(provider, format, args));
        }

        public void WarnFormat(string format, object arg0, object arg1)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, WarningCategory, string.Format(format, arg0, arg1));
        }

        public void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            ArtOfTest.Common.TraceInfo.WebSocket.WriteLine(MessageTemplate, LogName, WarningCategory, string.Format(format, arg0, arg1, arg2));
        }

        #endregion

        #endregion
    }
}
