/*
 * A list of recorded traffic entries that also persists a ThinkTimeAnalyzed flag. It uses the base
 * list's XML save and load and adds the flag as an attribute on the same store node, under the
 * root name "HttpTrafficList".
 */
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.WebAii.Design.TrafficRecording
{
    /// <summary>
    /// Internal use only. Not supported.
    /// </summary>
    class HttpTrafficList : XmlPersistableList<HttpTrafficEntity>, IXmlPersistable
    {
        private bool _thinkTimeAnalyzed;

        public bool ThinkTimeAnalyzed
        {
            get { return _thinkTimeAnalyzed; }
            set { _thinkTimeAnalyzed = value; }
        }

        string IXmlPersistable.RootName
        {
            get { return "HttpTrafficList"; }
        }

        public override void SaveTo(XmlStoreNode store)
        {
            // The base call writes the entries first, and the flag then goes onto the same node as
            // an attribute.
            base.SaveTo(store);
            store.AddAttribute(DataKeys.ThinkTimeAnalyzed, _thinkTimeAnalyzed);
        }

        public override void LoadFrom(XmlStoreNode store)
        {
            base.LoadFrom(store);
            // Must run after base.LoadFrom and use the same key that SaveTo wrote.
            _thinkTimeAnalyzed = store.GetAttribute<bool>(DataKeys.ThinkTimeAnalyzed);
        }

        private class DataKeys
        {
            public static readonly string ThinkTimeAnalyzed = "ThinkTimeAnalyzed";
        }
    }
}
