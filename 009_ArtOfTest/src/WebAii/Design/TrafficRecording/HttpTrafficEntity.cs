/*
 * Holds one recorded HTTP traffic entry: either a request with its later response, or a think-time
 * marker that carries no request. The entry saves itself to XML and loads back through
 * IXmlPersistable. The entry type is written as an attribute, and the request and response are
 * written as child values under the root name "RequestResponsePair". HttpTrafficRecorder creates
 * these entries and fills in Response once the matching response arrives.
 */
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Messaging.Http;
using System;

namespace ArtOfTest.WebAii.Design.TrafficRecording
{
    /// <summary>
    /// Internal use only
    /// </summary>
    public class HttpTrafficEntity : IXmlPersistable
    {
        /// <summary>
        /// Set only by the type-taking constructor or by LoadFrom; the parameterless constructor
        /// leaves it at the enum's default value.
        /// </summary>
        private HttpTrafficEntityType _entityType;
        private ArtOfTest.WebAii.Messaging.Http.HttpRequest _request;
        private ArtOfTest.WebAii.Messaging.Http.HttpResponse _response;
        /// <summary>
        /// Kept only so the XML persistence layer can store and return its blob through the
        /// interface property.
        /// </summary>
        private XmlBlob _xmlBlob;
        /// <summary>
        /// Internal use only
        /// </summary>
        public HttpTrafficEntity()
        {
        }
        /// <summary>
        /// Internal use only
        /// </summary>
        public HttpTrafficEntity(HttpTrafficEntityType type)
        {
            _entityType = type;
        }
        /// <summary>
        /// Internal use only
        /// </summary>
        public HttpTrafficEntityType EntityType
        {
            get { return _entityType; }
        }
        /// <summary>
        /// Internal use only
        /// </summary>
        public ArtOfTest.WebAii.Messaging.Http.HttpRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }
        /// <summary>
        /// Internal use only
        /// </summary>
        public ArtOfTest.WebAii.Messaging.Http.HttpResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }
        /// <summary>
        /// Internal use only. Not supported.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Needs Request to be set, which a think-time entry made with only a type does not
            // have. The "u" format gives a universal sortable time ending in Z, followed by the
            // method and the URI.
            return Request.Timestamp.ToUniversalTime().ToString("u") + " " + Request.HttpMethod + " " + Request.Uri;
        }

        /// <summary>
        /// The same keys are used by SaveTo and LoadFrom, so renaming one breaks reading files that
        /// were saved earlier.
        /// </summary>
        private class DataKeys
        {
            public static readonly string EntityType = "EntityType";
            public static readonly string Request = "Request";
            public static readonly string Response = "Response";
        }

        #region IXmlPersistable Members

        string IXmlPersistable.RootName
        {
            get { return "RequestResponsePair"; }
        }

        Version IXmlPersistable.CurrentVersion
        {
            get { return new Version("2020.1.306.0"); }
        }

        void IXmlPersistable.SaveTo(XmlStoreNode store)
        {
            // A null request or response is passed on to the store as is, as happens for
            // think-time entries or requests whose response never came.
            store.AddAttribute(DataKeys.EntityType, _entityType);
            store.AddValue(DataKeys.Request, _request);
            store.AddValue(DataKeys.Response, _response);
        }

        void IXmlPersistable.LoadFrom(XmlStoreNode store)
        {
            // Reads back exactly the keys SaveTo wrote; the generic type arguments must match the
            // saved types.
            this._entityType = store.GetAttribute<HttpTrafficEntityType>(DataKeys.EntityType);
            _request = store.GetValue<ArtOfTest.WebAii.Messaging.Http.HttpRequest>(DataKeys.Request);
            _response = store.GetValue<ArtOfTest.WebAii.Messaging.Http.HttpResponse>(DataKeys.Response);
        }
        /// <summary>
        /// Internal use only. Not supported.
        /// </summary>
        XmlBlob IXmlPersistable.XmlBlob
        {
            get
            {
                return _xmlBlob;
            }
            set
            {
                _xmlBlob = value;
            }
        }

        #endregion
    }
}
