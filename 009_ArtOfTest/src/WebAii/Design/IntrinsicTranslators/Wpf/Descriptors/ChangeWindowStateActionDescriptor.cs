using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using WindowState = ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors
{
    /// <summary>
    /// Step that maximizes, minimizes, restores (Normal) or closes a window of the application: the one whose caption
    /// is WindowCaption, or the window the step runs against when the caption is empty.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    internal class ChangeWindowStateActionDescriptor : XamlActionDescriptor
    {
        private WindowState _state;
        private string _windowCaption;

        public ChangeWindowStateActionDescriptor()
        {
        }

        public ChangeWindowStateActionDescriptor(WindowState state, string windowCaption)
        {
            _state = state;
            _windowCaption = windowCaption;
        }

        [DataMember(Name = "WindowState")]
        [Category("Behavior")]
        [Description("The state to put the window in.")]
        public WindowState WindowState
        {
            get { return _state; }
            set { _state = value; OnPropertyChanged("WindowState"); }
        }

        [DataMember(Name = "WindowCaption")]
        [Category("Behavior")]
        [Description("The caption of the window; empty for the window the step runs against.")]
        public string WindowCaption
        {
            get { return _windowCaption; }
            set { _windowCaption = value; OnPropertyChanged("WindowCaption"); }
        }

        public override void Execute(IApplication hostApp)
        {
            WpfWindow window = hostApp as WpfWindow;
            if (window == null)
                throw new NotSupportedException(string.Format("{0} runs only against a WPF window.", GetType().Name));

            if (!string.IsNullOrEmpty(_windowCaption) && window.OwnerApplication != null)
                window = window.OwnerApplication.WaitForWindow(_windowCaption);

            switch (_state)
            {
                case WindowState.Maximized:
                    window.Window.Maximize();
                    break;
                case WindowState.Minimized:
                    window.Window.Minimize();
                    break;
                case WindowState.Closed:
                    window.Window.Close();
                    break;
                default:
                    window.Window.Restore();
                    break;
            }
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            CodeExpression window = string.IsNullOrEmpty(_windowCaption)
                ? (CodeExpression)new CodeSnippetExpression("Manager.ActiveApplication.MainWindow")
                : new CodeMethodInvokeExpression(new CodeSnippetExpression("Manager.ActiveApplication"), "WaitForWindow", new CodePrimitiveExpression(_windowCaption));
            string method = _state == WindowState.Maximized ? "Maximize" : _state == WindowState.Minimized ? "Minimize" : _state == WindowState.Closed ? "Close" : "Restore";
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(window, "Window"), method));
        }

        public override string FriendlyDescription
        {
            get
            {
                return string.IsNullOrEmpty(_windowCaption)
                    ? string.Format("Change the window's state to {0}", _state)
                    : string.Format("Change the state of the window '{0}' to {1}", _windowCaption, _state);
            }
        }
    }
}
