using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.Common.Design.Exceptions
{
    /// <summary>
    /// An error of a step's execution: its message and the data kept with it (DataProvider), the state of the
    /// automation host when it was raised among them. Derived errors add their own entries under their own keys.
    /// </summary>
    [Serializable()]
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class ExecutionException : Exception, IXmlPersistable
    {
        private static class DataKeys
        {
            public const string HostState = "HostState";
            public const string Message = "Message";
        }

        [JsonProperty]
        private ErrorDataProvider _dataProvider = new ErrorDataProvider();

        public ExecutionException()
        {
        }

        public ExecutionException(IAutomationHostState hostState, string message)
            : base(message)
        {
            DataProvider[DataKeys.HostState] = hostState;
            DataProvider[DataKeys.Message] = message;
        }

        public ExecutionException(IAutomationHostState hostState, string message, Exception innerException)
            : base(message, innerException)
        {
            DataProvider[DataKeys.HostState] = hostState;
            DataProvider[DataKeys.Message] = message;
        }

        public ExecutionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            DataProvider[DataKeys.HostState] = info.GetValue(DataKeys.HostState, typeof(IAutomationHostState));
            DataProvider[DataKeys.Message] = base.Message;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(DataKeys.HostState, HostState);
        }

        /// <summary>
        /// The data kept with the error, by key.
        /// </summary>
        public IErrorDataProvider DataProvider
        {
            get { return _dataProvider; }
        }

        /// <summary>
        /// The automation host's state when the error was raised (null when none was captured).
        /// </summary>
        public IAutomationHostState HostState
        {
            get { return DataProvider.Get<IAutomationHostState>(DataKeys.HostState); }
        }

        /// <summary>
        /// The message kept in the data (which is what JSON restores), else the exception's own.
        /// </summary>
        public override string Message
        {
            get { return DataProvider.Get<string>(DataKeys.Message) ?? base.Message; }
        }

        /// <summary>
        /// The message shown to the user for the failed step.
        /// </summary>
        public virtual string FriendlyMessage()
        {
            return Message;
        }

        #region IXmlPersistable
        public virtual string RootName
        {
            get { return "ExecutionException"; }
        }

        public virtual Version CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        public virtual void SaveTo(XmlStoreNode store)
        {
            // As for the derived errors: these are written through DCS or JSON.net; older XML can still be read.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public virtual void LoadFrom(XmlStoreNode store)
        {
            DataProvider[DataKeys.Message] = store.GetValue<string>(DataKeys.Message);
        }

        public XmlBlob XmlBlob { get; set; }
        #endregion
    }
}
