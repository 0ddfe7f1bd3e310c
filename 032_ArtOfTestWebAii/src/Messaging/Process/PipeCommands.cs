using System;
using System.IO;

using ArtOfTest.WebAii.Core;
using System.Diagnostics;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ArtOfTest.WebAii.Messaging.Process
{
    #region Generic Base Classes
#if !PROCESS_COMMANDS_IN_043
    /// <summary>
    /// The base class of all piped communication
    /// </summary>
    [Serializable]
    public abstract class PipeCommand
    {
        /// <summary>
        /// Serializes this object into a binary array
        /// </summary>
        public byte[] ToBinary()
        {
            using(MemoryStream m = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(m,this);
                return m.ToArray();
            }
        }

        /// <summary>
        /// Deserializes this object from a binary array
        /// </summary>
        public static T FromBinary<T>(byte[] bytes) where T: PipeCommand
        {
            using (MemoryStream m = new MemoryStream(bytes))
            {
                BinaryFormatter bf = new BinaryFormatter();
                return (T)bf.Deserialize(m);
            }
        }
    }
#endif

    /// <summary>
    /// A generic wrapper for a message sent over the IPC
    /// </summary>
    [Serializable]
    public class PipeCommand<T> : PipeCommand
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:PipeCommand&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="command"></param>
        public PipeCommand(T command)
        {
            _command = command;
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the underlying command.
        /// </summary>
        public T Command
        {
            get { return _command; }
        }
        #endregion //Properties

        #region Privates
        T _command;
        #endregion

        #region Overrides
        public override string ToString()
        {
            return 
                String.Format(
                    "{0}<{1}>(Command=\"{2}\")",
                    this.GetType().Name,
                    this.GetType().GetGenericArguments()[0].Name,
                    this.Command.ToString().Replace("\n", " ")
                );
        }
        #endregion
    }

    /// <summary>
    /// The run time object send from the browser
    /// when a new client is connected.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ClientConnectParams
    {
        public IntPtr Hwnd { get; set; } = IntPtr.Zero;

        [DataMember]
        public string ClientId { get; set; } = string.Empty;

        [DataMember]
        public string Version { get; set; } = string.Empty;

        [DataMember]
        public int TabId { get; set; } = -1;

        [DataMember]
        public int WindowId { get; set; } = -1;

        [DataMember]
        public int BrowserProcessId { get; set; } = -1;

        public ClientConnectParams(
            string clientID,
            BrowserTypeTransport type, 
            string version, 
            IntPtr hwnd, 
            bool isUILess, 
            bool isDialog,
            bool isCDPManaged
            )
        {
            ClientId = clientID;
            BrowserType = type;
            Version = version;
            Hwnd = hwnd;
            IsUILess = isUILess;
            IsDialog = isDialog;
            AppLocation = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            IsCDPManaged = isCDPManaged;
        }
        /// <summary>
        /// If it's a CDP controlled browser
        /// </summary>
        [DataMember]
        public bool IsCDPManaged { get; set; }

        /// <summary>
        /// If the browser is a popup dialog.
        /// </summary>
        [DataMember]
        public bool IsDialog { get; set; }

        /// <summary>
        /// If the browser is running without UI
        /// </summary>
        [DataMember]
        public bool IsUILess { get; set; } 

        /// <summary>
        /// Browser handle
        /// </summary>
        [DataMember]
        public int IntHwnd
        {
            get
            {
                return Hwnd.ToInt32();
            }
            set
            {
                Hwnd = new IntPtr(value);
            }
        }

        /// <summary>
        /// Hints the process that will create this browser instance.
        /// </summary>
        [DataMember]
        public BrowserTypeTransport BrowserType { get; set; }

        /// <summary>
        /// Initial title of the window when it was connected
        /// </summary>
        [DataMember]
        public string PageTitle { get; set; }
        public int Pid { get; set; }
        [DataMember]
        public string AppLocation { get; set; }
    } //class
    #endregion //Generic bases

    #region Commands

    #region Client commands
#if !PROCESS_COMMANDS_IN_043
    [Serializable]
    public class LogMessageCommand : PipeCommand
    {
        public LogMessageCommand(LogTypeTransport logType, string message)
        {
            LogType = logType;
            Message = message;
        }

        public LogTypeTransport LogType { get; set; }

        public string Message { get; set; }

        public override string ToString()
        {
            return String.Format(
                "LogMessageCommand(Type={0}, Message=\"{1}\")",
                LogType,
                Message.Replace("\n", " ")
                );
        }
    } 
#endif
    
    [Serializable]
    public class ClientDisconnectRequest : PipeCommand
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:ClientDisconnectRequest"/> class.
        /// </summary>
        /// <param name="clientId"> The unique client identifier </param>
        public ClientDisconnectRequest(string clientId) { _clientId = clientId; }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the unique client identifier.
        /// </summary>
        public string ClientId { get { return _clientId; } }
        #endregion //Properties

        #region Privates
        string _clientId;
        #endregion

        #region Overrides
        public override string ToString()
        {
            return String.Format(
                "ClientDisconnectRequest(ClientId=\"{0}\")",
                _clientId
                );
        }
        #endregion

    }//class
    #endregion //ClientCommands

    #region Javascript

    #region Javascript Events
#if !PROCESS_COMMANDS_IN_043
    [Serializable]
    public class JavaScriptEventCommand : PipeCommand<Javascript.JavascriptEventMessage>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:JavaScriptEventCommand"/> class.
        /// </summary>
        /// <param name="cmd">Command object</param>
        public JavaScriptEventCommand(Javascript.JavascriptEventMessage cmd) : base(cmd) { }
        #endregion //Constructors

        #region Overrides
        public override string ToString()
        {
            return String.Format(
                "JavaScriptEventCommand(EventGuid=\"{0}\")",
                Command.GuidString
                );
        }
        #endregion

    } //class
#endif
    #endregion //JavaScriptEvents

    #endregion //Javascript

    #region Assem CUstom Silverlight
        [Serializable]
        public class CustomAssemblyInfo
        {
            string _name;
            byte[] _blob;

            public CustomAssemblyInfo(string name, MemoryStream assem)
            {
                _name = name;
                _blob = assem.ToArray();
            }

            public string AssemblyName
            {
                get
                {
                    return _name;
                }

                set
                {
                    _name = value;
                }
            }

            public byte[] Data
            {
                get
                {
                    return _blob;
                }

                set
                {
                    _blob = value;
                }
            }
        } 
        #endregion

    #endregion //Commands
}

namespace ArtOfTest.WebAii.Core
{
    public enum BrowserType
    {
        NotSet = 0,
        InternetExplorer = 1,
        FireFox = 2,
        AspNetHost = 3,
        Designer = 4,
        Safari = 5,
        SilverlightOutOfBrowser = 6,
        Chrome=7,
        NativeApp = 8,
        MicrosoftEdge = 9,
        EdgeChromium = 10,
        ChromeHeadless = 11,
        EdgeChromiumHeadless = 12,
        WebKit = 13,
    }

    public enum LogType
    {
        Information=0,
        Error=1,
        Trace=2,
        EventLog = 3
    }
}
