/*
 * A verification that passes when the URL of the current manager's active browser equals a stored
 * URL. ExtractData records nothing, so Verify reads the browser directly rather than the value
 * store, and returns an empty failure message.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    public class UrlVerificationDescriptor : VerificationDescriptor
    {
        private string _url;

        /// <summary>
        /// The URL can be replaced later through VerificationUrl, which raises no change
        /// notification.
        /// </summary>
        public UrlVerificationDescriptor(string url)
        {
            _url = url;
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // String == is ordinal and case-sensitive, so any difference fails the check, even
            // only in letter case or a trailing slash.
            return new VerificationResult(Manager.Current.ActiveBrowser.Url == _url, string.Empty);
        }

        public override TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Html;
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                return "ActiveUrl 'is' " + _url;
            }
        }

        [DataMember(Name = "VerificationUrl")]
        [Description("Verifies that the currently active browser is loaded with a given url")]
        public string VerificationUrl
        {
            get { return _url; }
            set { _url = value; }
        }
    }
}
