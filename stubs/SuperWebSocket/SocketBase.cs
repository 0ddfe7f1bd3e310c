// Stands in for SuperSocket.SocketBase and SuperSocket.SocketEngine (the socket server base of the web-socket server
// library that the hosts manager uses): the configuration, logging and session-event types that part 039 names.
using System;

namespace SuperSocket.SocketBase
{
    public enum CloseReason
    {
        Unknown,
        ServerShutdown,
        ClientClosing,
        ServerClosing,
        ApplicationError,
        SocketError,
        TimeOut,
        ProtocolError,
    }

    public enum SocketMode
    {
        Tcp,
        Udp,
    }

    public delegate void SessionHandler<TAppSession>(TAppSession session);

    public delegate void SessionHandler<TAppSession, TParam>(TAppSession session, TParam value);
}

namespace SuperSocket.SocketBase.Config
{
    public class RootConfig
    {
    }

    public class ServerConfig
    {
        public string Name { get; set; }

        public string Ip { get; set; }

        public int Port { get; set; }

        public SocketMode Mode { get; set; }

        public int ReceiveBufferSize { get; set; } = 4096;

        public int MaxRequestLength { get; set; } = 1024;

        public int MaxConnectionNumber { get; set; } = 100;
    }
}

namespace SuperSocket.SocketBase.Logging
{
    public interface ILogFactory
    {
        ILog GetLog(string name);
    }

    public interface ILog
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsFatalEnabled { get; }

        void Debug(object message);
        void Debug(object message, Exception exception);
        void DebugFormat(string format, object arg0);
        void DebugFormat(string format, params object[] args);
        void DebugFormat(IFormatProvider provider, string format, params object[] args);
        void DebugFormat(string format, object arg0, object arg1);
        void DebugFormat(string format, object arg0, object arg1, object arg2);

        void Error(object message);
        void Error(object message, Exception exception);
        void ErrorFormat(string format, object arg0);
        void ErrorFormat(string format, params object[] args);
        void ErrorFormat(IFormatProvider provider, string format, params object[] args);
        void ErrorFormat(string format, object arg0, object arg1);
        void ErrorFormat(string format, object arg0, object arg1, object arg2);

        void Fatal(object message);
        void Fatal(object message, Exception exception);
        void FatalFormat(string format, object arg0);
        void FatalFormat(string format, params object[] args);
        void FatalFormat(IFormatProvider provider, string format, params object[] args);
        void FatalFormat(string format, object arg0, object arg1);
        void FatalFormat(string format, object arg0, object arg1, object arg2);

        void Info(object message);
        void Info(object message, Exception exception);
        void InfoFormat(string format, object arg0);
        void InfoFormat(string format, params object[] args);
        void InfoFormat(IFormatProvider provider, string format, params object[] args);
        void InfoFormat(string format, object arg0, object arg1);
        void InfoFormat(string format, object arg0, object arg1, object arg2);

        void Warn(object message);
        void Warn(object message, Exception exception);
        void WarnFormat(string format, object arg0);
        void WarnFormat(string format, params object[] args);
        void WarnFormat(IFormatProvider provider, string format, params object[] args);
        void WarnFormat(string format, object arg0, object arg1);
        void WarnFormat(string format, object arg0, object arg1, object arg2);
    }
}

namespace SuperSocket.SocketEngine
{
    /// <summary>
    /// Chooses the socket engine; this stand-in has one, TCP.
    /// </summary>
    public class SocketServerFactory
    {
    }
}
