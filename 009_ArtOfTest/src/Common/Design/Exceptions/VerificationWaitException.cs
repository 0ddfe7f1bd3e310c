/*
 * Exception for a failed verify-wait that extends the verification exception with the complete
 * wait result. The constructor hands the wait result's verification outcome and value store to the
 * base, so Result, ValueStore and the message all come from that outcome. The wait result itself
 * is kept under a third data-provider key. Each persistence path runs the base step first and then
 * handles that extra key. As in the base, saving to XML throws.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.Common.Design.Exceptions
{
    /// <summary>
    /// Exception associated with a failed VerifyWait
    /// </summary>
    [Serializable()]
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class VerificationWaitException : VerificationException
    {
        #region Keys
        /// <summary>
        /// Keys
        /// </summary>
        private static class DataKeys
        {
            public const string VerificationWaitResult = "VerificationWaitResult";
        }
        #endregion

        #region Ctor

        public VerificationWaitException()
        {
        }

        public VerificationWaitException(IAutomationHostState hostState, VerificationWaitResult waitResult)
            : base(hostState, waitResult.VerificationOutcome, waitResult.ValueStore)
        {
            // Stored whole, in addition to the two values the base already keeps.
            DataProvider["VerificationWaitResult"] = waitResult;
        }

        public VerificationWaitException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already restored the result and value store, so only the
            // extra key is read here.
            DataProvider["VerificationWaitResult"] = info.GetValue("VerificationWaitResult", typeof(VerificationWaitResult));
        }

        #endregion

        #region Serialization

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Base entries are written first, so one SerializationInfo holds all three values the
            // deserializing constructors expect.
            info.AddValue("VerificationWaitResult", WaitResult);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Result associated with this Exception
        /// </summary>
        public VerificationWaitResult WaitResult
        {
            get { return DataProvider.Get<VerificationWaitResult>("VerificationWaitResult"); }
        }

        #endregion

        #region Implement XmlPersistableHelper
        public override string RootName
        {
            // Replaces the base root name so the XML node names this type.
            get { return "VerificationWaitException"; }
        }

        public override Version CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        public override void SaveTo(XmlStoreNode store)
        {
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public override void LoadFrom(XmlStoreNode store)
        {
            base.LoadFrom(store);
            // Same key string as the constructor and GetObjectData, so XML-loaded instances expose
            // WaitResult too.
            DataProvider["VerificationWaitResult"] =
                    store.GetValue<VerificationWaitResult>(DataKeys.VerificationWaitResult);
        }
        #endregion
    }
}
