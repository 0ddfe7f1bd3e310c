using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Handles the Open dialog of a WPF application: types FilePath into it and dismisses it with HandleButton (OPEN by
    /// default; CANCEL and CLOSE too). The save dialog's handler (SaveFileDialogHandlerDescriptor) is the same over the
    /// Save As dialog. Its generated code handles the dialog through the framework's OpenFileDialog (the common file
    /// dialog, found by its title); in a design-time run here the step makes no dialog of its own (the base's
    /// InitializeDialogs): 043's OpenFileDialog is not in the build.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.1.0")]
    internal class OpenFileDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode
    {
        private string _filePath = string.Empty;

        public OpenFileDialogHandlerDescriptor()
            : this(DialogType.OpenFile, DialogButton.OPEN)
        {
        }

        protected OpenFileDialogHandlerDescriptor(DialogType dialogType, DialogButton defaultButton)
            : base(dialogType)
        {
            HandleButton = defaultButton;
        }

        /// <summary>
        /// DataContract deserialization runs no constructor: the kind's defaults are set before the members are read.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            DialogType = KindOfDialog;
            HandleButton = KindOfDialog == DialogType.SaveFile ? DialogButton.SAVE : DialogButton.OPEN;
            _filePath = string.Empty;
        }

        /// <summary>
        /// The kind of dialog handled (set again on deserializing).
        /// </summary>
        protected virtual DialogType KindOfDialog
        {
            get { return DialogType.OpenFile; }
        }

        /// <summary>
        /// The title the generated code finds the dialog by (null: the Open dialog's own).
        /// </summary>
        protected virtual string DialogTitle
        {
            get { return null; }
        }

        [Category("File")]
        [DataMember(Name = "FilePath")]
        [Description("The path of the file typed into the dialog")]
        [DataDriven]
        [PrimaryProperty]
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        public override bool DontUseDomState
        {
            get { return true; }
        }

        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            error = string.Empty;
            DialogButton accept = KindOfDialog == DialogType.SaveFile ? DialogButton.SAVE : DialogButton.OPEN;
            if (button == accept || button == DialogButton.CANCEL || button == DialogButton.CLOSE)
            {
                return true;
            }

            error = string.Format("{0} dialogs can only be dismissed using a {1}, CANCEL or CLOSE button", KindOfDialog, accept);
            return false;
        }

        public override bool HasRequiredValue(string propertyName)
        {
            return propertyName != "FilePath" || !string.IsNullOrEmpty(_filePath);
        }

        #region CG Logic
        /// <summary>
        /// Declares the dialog of the application and adds it to the dialog monitor.
        /// </summary>
        public void ToCodeInit(CodeMemberMethod testMethod)
        {
            TestMethod.Statements.Add(new CodeCommentStatement(HANDLE_PLACE_COMMENT));
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            string varName = GetUniqueVarName("fileDialog");

            object filePath = BindDataCode("FilePath");
            CodeExpression filePathExpr = filePath is DataBound
                ? (filePath as DataBound).GetDataStatement(CodeGenMode, CodeGenLang)
                : new CodePrimitiveExpression(filePath is NonBound ? (filePath as NonBound).PropertyValue : _filePath);

            // The Save As dialog's Save button is the common file dialog's first button, the one OPEN clicks.
            DialogButton button = HandleButton == DialogButton.SAVE ? DialogButton.OPEN : HandleButton;
            CodeMethodInvokeExpression create = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression("ArtOfTest.WebAii.Win32.Dialogs.OpenFileDialog"), "CreateOpenFileDialog",
                new CodeSnippetExpression("ActiveApplication"),
                new CodeSnippetExpression(button.GetType().FullName + "." + button.ToString()),
                filePathExpr,
                new CodePrimitiveExpression(DialogTitle));

            VariableReference = new CodeVariableReferenceExpression(varName);
            TestMethod.Statements.Add(new CodeVariableDeclarationStatement("ArtOfTest.WebAii.Win32.Dialogs.OpenFileDialog", varName, create));
            this.InvokeMethod("Manager.DialogMonitor", "AddDialog", GetProjectLanguage(), VariableReference);
        }

        public override void ToCode()
        {
            if (VariableReference == null)
            {
                ToCodeInit(TestMethod);
            }

            TestMethod.Statements.Add(new CodeCommentStatement("Wait Until Dialog is Handled."));
            InvokeMethod(VariableReference, true, "WaitUntilHandled", GetProjectLanguage(), new CodePrimitiveExpression(HandleTimeout));
        }
        #endregion
    }
}
