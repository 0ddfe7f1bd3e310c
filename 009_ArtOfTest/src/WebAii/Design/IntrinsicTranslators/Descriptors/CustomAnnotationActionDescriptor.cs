using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Step that shows the user's own message through the browser's annotator while the test runs.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class CustomAnnotationActionDescriptor : HtmlActionDescriptor
    {
        private string _message = string.Empty;

        public CustomAnnotationActionDescriptor()
        {
        }

        [DataMember(Name = "Message")]
        [Category("Behavior")]
        [Description("The message to show.")]
        [PrimaryProperty]
        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }

        public override void Execute(Browser browser)
        {
            browser.Annotator.Annotate(_message, false);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            this.InvokeMethod("ActiveBrowser.Annotator", "Annotate", this.GetProjectLanguage(), _message, false);
        }

        public override string FriendlyDescription
        {
            get { return string.Format("Annotate: '{0}'", _message); }
        }

        public override bool DontUseDomState
        {
            get { return true; }
        }
    }
}
