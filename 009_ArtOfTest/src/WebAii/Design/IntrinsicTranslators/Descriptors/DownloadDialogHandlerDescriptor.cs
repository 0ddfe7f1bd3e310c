using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Handles the dialogs of a file download (the browser's kind of them: DownloadDialogsHandler): the dialog that
    /// asks what to do with the file is dismissed with HandleButton, and with Save the file is kept at DownloadPath.
    /// The recorder's download detectors make it with the path and button they saw; the test explorer adds it for a
    /// download dialog.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    internal class DownloadDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode
    {
        private string _downloadPath = string.Empty;

        [NonSerialized]
        private DownloadDialogsHandler _handler;

        public DownloadDialogHandlerDescriptor() : base(DialogType.Download)
        {
            HandleButton = DialogButton.SAVE;
        }

        /// <summary>
        /// DataContract deserialization runs no constructor: the dialog kind and the default button are set here;
        /// members in the stream then overwrite them.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            DialogType = DialogType.Download;
            HandleButton = DialogButton.SAVE;
            _downloadPath = string.Empty;
        }

        /// <summary>
        /// Where the downloaded file is saved (with the Save button).
        /// </summary>
        [Category("Download")]
        [DataMember(Name = "DownloadPath")]
        [Description("The full path on disk to save the downloaded file to.")]
        [DataDriven]
        [PrimaryProperty]
        public string DownloadPath
        {
            get { return _downloadPath; }
            set
            {
                _downloadPath = value;
                OnPropertyChanged("DownloadPath");
            }
        }

        public override bool DontUseDomState
        {
            get { return true; }
        }

        /// <summary>
        /// The download's dialogs are made and put on the dialog monitor before the step that starts the download.
        /// </summary>
        public override void InitializeDialogs(Core.Browser browser)
        {
            _handler = new DownloadDialogsHandler(browser, HandleButton, BindData<string>("DownloadPath"), browser.Manager.Desktop);
            base.InitializeDialogs(browser);
        }

        /// <summary>
        /// Waits until the download's last dialog is handled, for at most HandleTimeout.
        /// </summary>
        public override void Execute(Core.Browser browser)
        {
            if (_handler == null)
            {
                throw new InvalidOperationException("The download dialogs were not initialized before the step.");
            }
            _handler.WaitUntilHandled(HandleTimeout);
        }

        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            error = string.Empty;
            if (button == DialogButton.SAVE ||
                button == DialogButton.OPEN ||
                button == DialogButton.RUN ||
                button == DialogButton.CANCEL)
            {
                return true;
            }

            error = "Download dialog can only have dismiss button of types : SAVE, OPEN, RUN & CANCEL.";
            return false;
        }

        public override bool HasRequiredValue(string propertyName)
        {
            // Only a saved file needs a path.
            return propertyName != "DownloadPath" || HandleButton != DialogButton.SAVE || !string.IsNullOrEmpty(_downloadPath);
        }

        #region IGeneratePreTestInitCode

        public void ToCodeInit(CodeMemberMethod testMethod)
        {
            TestMethod.Statements.Add(new CodeCommentStatement(HANDLE_PLACE_COMMENT));
            testMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            string varName = GetUniqueVarName("downloadDialog");

            object pathObj = BindDataCode("DownloadPath");
            CodeExpression pathExp = null;
            if (pathObj is DataBound)
            {
                pathExp = (pathObj as DataBound).GetDataStatement(CodeGenMode, CodeGenLang);
            }
            else if (pathObj is NonBound)
            {
                pathExp = new CodePrimitiveExpression((pathObj as NonBound).PropertyValue);
            }

            CodeObjectCreateExpression createStmt = new CodeObjectCreateExpression(
                "ArtOfTest.WebAii.Win32.Dialogs.DownloadDialogsHandler",
                new CodeExpression[]
                    {
                        new CodeSnippetExpression("ActiveBrowser"),
                        new CodeSnippetExpression(HandleButton.GetType().FullName + "." + HandleButton.ToString()),
                        pathExp,
                        new CodeSnippetExpression("Manager.Desktop")
                    });

            CodeVariableDeclarationStatement varDeclStmt = new CodeVariableDeclarationStatement(
                "ArtOfTest.WebAii.Win32.Dialogs.DownloadDialogsHandler", varName, createStmt);
            VariableReference = new CodeVariableReferenceExpression(varName);
            testMethod.Statements.Add(varDeclStmt);
        }

        #endregion

        public override void ToCode()
        {
            if (VariableReference == null)
            {
                ToCodeInit(TestMethod);
            }

            TestMethod.Statements.Add(new CodeCommentStatement("Wait Until Dialog is Handled."));
            InvokeMethod(VariableReference, true, "WaitUntilHandled", GetProjectLanguage(), new CodePrimitiveExpression(HandleTimeout));
        }
    }
}
