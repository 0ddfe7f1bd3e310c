/*
 * Carries data about an HTML presenter element for the automation layer: an element GUID string
 * that is serialized as a data member, and a tag index read from the automation property named
 * HtmlPresenter.
 */
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Controls.Xaml
{
    [DataContract]
    internal class HtmlPresenterWrapper : AutomationObject<HtmlPresenterWrapper>
    {
        #region Public Methods
        [DataMember]
        internal string ElementGuid
        {
            get { return this.elementGuid; }
            set { this.elementGuid = value; }
        }

        internal string TagIndex { get { return (string)this.GetProperty(HtmlPresenterWrapper.tagIndexProperty); } }
        #endregion

        #region Private Members
        static AutomationProperty tagIndexProperty = new AutomationProperty("HtmlPresenter", typeof(string));
        private string elementGuid;
        #endregion
    }
}
