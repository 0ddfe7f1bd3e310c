using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Step that saves a picture of the browser (or, with CaptureType Desktop, of the whole desktop) to the run's log
    /// location.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class CaptureWindowActionDescriptor : HtmlActionDescriptor
    {
        private CaptureWindowType _captureType;

        public CaptureWindowActionDescriptor()
        {
        }

        public CaptureWindowActionDescriptor(CaptureWindowType captureType)
        {
            _captureType = captureType;
        }

        [DataMember(Name = "CaptureType")]
        [Category("Behavior")]
        [Description("Whether to capture the browser or the whole desktop.")]
        public CaptureWindowType CaptureType
        {
            get { return _captureType; }
            set { _captureType = value; OnPropertyChanged("CaptureType"); }
        }

        public override void Execute(Browser browser)
        {
            if (_captureType == CaptureWindowType.Desktop)
                browser.Manager.Log.CaptureDesktop();
            else
                browser.Manager.Log.CaptureBrowser(browser);
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            if (_captureType == CaptureWindowType.Desktop)
                this.InvokeMethod("Log", "CaptureDesktop", this.GetProjectLanguage());
            else
                this.InvokeMethod("Log", "CaptureBrowser", this.GetProjectLanguage(), new CodeSnippetExpression("ActiveBrowser"));
        }

        public override string FriendlyDescription
        {
            get { return _captureType == CaptureWindowType.Desktop ? "Capture the desktop" : "Capture the browser"; }
        }

        public override bool DontUseDomState
        {
            get { return true; }
        }
    }
}
