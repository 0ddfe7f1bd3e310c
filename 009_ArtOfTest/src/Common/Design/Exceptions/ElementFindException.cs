/*
 * Exception for a failed element search that carries the find expression that was used, kept in
 * the inherited data provider under one key. The value travels three ways: the ISerializable
 * constructor paired with GetObjectData, Json.NET through the opted-in FindExpression property,
 * and the explicit IXmlPersistable LoadFrom. Every path uses the same key string, so renaming it
 * in one place would lose the value in the others.
 */
using System;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.Design.Exceptions
{
    [Serializable()]
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    internal class ElementFindException : ExecutionException, IXmlPersistable
    {
        #region Keys
        /// <summary>
        /// Keys
        /// </summary>
        private static class DataKeys
        {
            public const string FindExpression = "FindExpression";
        }
        #endregion

        #region Constructors

        public ElementFindException()
        {
        }


        public ElementFindException(IAutomationHostState hostState, FindExpressionElement findExpression, string message)
            : base(hostState, message)
        {
            // Runs after the base constructor, so the host state and message are already in place
            // when the expression is added.
            DataProvider["FindExpression"] = findExpression;
        }

        public ElementFindException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            DataProvider["FindExpression"] = info.GetValue("FindExpression", typeof(FindExpressionElement));
        }


        #endregion

        #region Serialization

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Writes under the same name the deserializing constructor reads back.
            info.AddValue("FindExpression", DataProvider["FindExpression"]);
        }

        #endregion

        #region Properties

        [JsonProperty]
        public FindExpressionElement FindExpression
        {
            get { return DataProvider.Get<FindExpressionElement>("FindExpression"); }
            set { DataProvider["FindExpression"] = value; }
        }
        #endregion

        #region Implement XmlPersistableHelper
        string IXmlPersistable.RootName
        {
            get { return "ElementFindException"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // Saving through the XML store always throws, while loading from it still works.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            base.LoadFrom(store);

            // Goes through the property setter, which writes the same data-provider key the other
            // paths use.
            this.FindExpression = store.GetValue<FindExpressionElement>("FindExpression");
        }
        #endregion
    }
}
