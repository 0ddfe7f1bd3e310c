using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors
{
    /// <summary>
    /// Step that saves a picture of the application's window (or, with CaptureType Desktop, of the whole desktop) to
    /// the run's log location.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class CaptureWpfWindowSnapshotDescriptor : XamlActionDescriptor
    {
        private CaptureWpfWindowType _captureType;

        public CaptureWpfWindowSnapshotDescriptor()
        {
        }

        public CaptureWpfWindowSnapshotDescriptor(CaptureWpfWindowType captureType)
        {
            _captureType = captureType;
        }

        [DataMember(Name = "CaptureType")]
        [Category("Behavior")]
        [Description("Whether to capture the window or the whole desktop.")]
        public CaptureWpfWindowType CaptureType
        {
            get { return _captureType; }
            set { _captureType = value; OnPropertyChanged("CaptureType"); }
        }

        public override void Execute(IApplication hostApp)
        {
            WpfWindow window = hostApp as WpfWindow;
            if (window == null)
                throw new NotSupportedException(string.Format("{0} runs only against a WPF window.", GetType().Name));

            if (_captureType == CaptureWpfWindowType.Desktop)
                window.Manager.Log.CaptureDesktop();
            else
                window.Manager.Log.CaptureWindow(window, "WindowBitmap");
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            if (_captureType == CaptureWpfWindowType.Desktop)
                this.InvokeMethod("Log", "CaptureDesktop", this.GetProjectLanguage());
            else
                this.InvokeMethod("Log", "CaptureWindow", this.GetProjectLanguage(), new CodeSnippetExpression("Manager.ActiveApplication.MainWindow"), "WindowBitmap");
        }

        public override string FriendlyDescription
        {
            get { return _captureType == CaptureWpfWindowType.Desktop ? "Capture the desktop" : "Capture the window"; }
        }
    }
}
