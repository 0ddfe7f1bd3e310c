using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The base of the steps that handle a browser or desktop dialog (alert, confirm, logon, file upload, generic...):
    /// which kind of dialog, the button that dismisses it (checked by the kind through ButtonAllowed) and how long the
    /// step waits for it to be handled. In generated code each handler first declares its dialog and adds it to the
    /// dialog monitor (ToCodeInit, before the steps' code); its step then waits on that variable (VariableReference).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    internal abstract class DialogHandlerDescriptor : HtmlActionDescriptor
    {
        /// <summary>
        /// The comment generated code puts before a handler's initialization.
        /// </summary>
        protected const string HANDLE_PLACE_COMMENT = "Handle the dialog: the handler is added to the dialog monitor before the step that opens the dialog.";

        /// <summary>
        /// Milliseconds a step waits for its dialog to be handled unless the kind sets another (the file upload
        /// dialog, slower to come and go, sets 25000).
        /// </summary>
        private const int DEFAULT_HANDLE_TIMEOUT = 5000;

        private DialogType _dialogType;
        private DialogButton _handleButton;
        private int _handleTimeout = DEFAULT_HANDLE_TIMEOUT;

        protected DialogHandlerDescriptor(DialogType dialogType)
        {
            _dialogType = dialogType;
        }

        [Browsable(false)]
        [DataMember(Name = "DialogType")]
        public DialogType DialogType
        {
            get { return _dialogType; }
            set { _dialogType = value; }
        }

        /// <summary>
        /// The button that dismisses the dialog (ButtonAllowed tells the buttons the kind takes).
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "HandleButton")]
        [Description("The button to use to dismiss the dialog.")]
        public DialogButton HandleButton
        {
            get { return _handleButton; }
            set
            {
                _handleButton = value;
                OnPropertyChanged("HandleButton");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "HandleTimeout")]
        [Description("The time to wait (msec) for the dialog to be handled.")]
        public int HandleTimeout
        {
            get { return _handleTimeout; }
            set
            {
                _handleTimeout = value;
                OnPropertyChanged("HandleTimeout");
            }
        }

        /// <summary>
        /// The variable of the dialog in generated code, set by ToCodeInit; null until then.
        /// </summary>
        [Browsable(false)]
        public CodeVariableReferenceExpression VariableReference { get; set; }

        [NonSerialized]
        private DialogBatch _dialogBatch;

        /// <summary>
        /// The dialogs this step handles, made by InitializeDialogs for the browser or application of
        /// a run; the execution context adds them to the dialog monitor before the test's steps run.
        /// </summary>
        [Browsable(false)]
        public DialogBatch DialogBatch
        {
            get { return _dialogBatch ?? (_dialogBatch = new DialogBatch()); }
        }

        /// <summary>
        /// Makes the dialogs of this step for the browser of a run: each kind fills DialogBatch with
        /// its own, then calls this; the base makes none.
        /// </summary>
        public virtual void InitializeDialogs(ArtOfTest.WebAii.Core.Browser browser)
        {
        }

        /// <summary>
        /// Makes the dialogs of this step for the WPF application of a run (the kinds that handle
        /// desktop dialogs); the base makes none.
        /// </summary>
        public virtual void InitializeDialogs(ArtOfTest.WebAii.Wpf.WpfApplication application)
        {
        }

        /// <summary>
        /// The step waits until each of its dialogs has been handled, for at most HandleTimeout (as
        /// the generated code's WaitUntilHandled does).
        /// </summary>
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            foreach (IDialog dialog in DialogBatch.Dialogs)
            {
                ((BaseDialog)dialog).WaitUntilHandled(HandleTimeout);
            }
        }

        /// <summary>
        /// Whether the kind of dialog can be dismissed with this button; error says why not.
        /// </summary>
        public abstract bool ButtonAllowed(DialogButton button, out string error);

        /// <summary>
        /// Generates the handler's initialization (its dialog variable, added to the dialog monitor) into the test
        /// method, for the kinds that have one.
        /// </summary>
        public void ToCodeInit()
        {
            IGeneratePreTestInitCode initCode = this as IGeneratePreTestInitCode;
            if (initCode != null)
            {
                initCode.ToCodeInit(TestMethod);
            }
        }

        /// <summary>
        /// A variable name not yet declared in the test method (baseName, else baseName_0, baseName_1...).
        /// </summary>
        protected string GetUniqueVarName(string baseName)
        {
            return GetNumberedVariableName(baseName);
        }
    }
}
