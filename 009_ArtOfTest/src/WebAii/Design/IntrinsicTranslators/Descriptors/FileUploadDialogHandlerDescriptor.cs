/*
 * Describes a step that handles a file upload dialog, both when run directly and when turned into
 * test code. For code, ToCodeInit declares a FileUploadDialog variable, stores it in
 * VariableReference and registers it with Manager.DialogMonitor. ToCode then emits a
 * WaitUntilHandled call on that variable, running ToCodeInit first if VariableReference is still
 * null. For direct runs, InitializeDialogs builds one dialog whose path is filled from data
 * binding just before it is handled. InterceptTranslation hands this step's path to an existing
 * descriptor of a matching type and, when it does, asks for translation to stop.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Used to handle a file upload dialog.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    internal class FileUploadDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        /// <summary>
        /// Used as HandleTimeout by both the constructor and OnDeserializing, and emitted as the
        /// argument of the generated WaitUntilHandled call.
        /// </summary>
        private const int HANDLE_TIMEOUT = 25000;
        private string _filePath;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FileUploadDialogHandlerDescriptor() : base(DialogType.FileUpload)
        {
            // A file upload is dismissed with Open by default; ButtonAllowed also permits Close
            // and Cancel.
            HandleButton = DialogButton.Open;
            HandleTimeout = HANDLE_TIMEOUT;
        }

        /// <summary>
        /// Data contract deserialization does not run the constructor, so the same defaults are set
        /// here before stored members are read; a stored FileUploadPath then replaces the empty
        /// path.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            DialogType = DialogType.FileUpload;
            HandleButton = DialogButton.Open;
            HandleTimeout = HANDLE_TIMEOUT;
            _filePath = string.Empty;
        }

        #region IGeneratePreTestInitCode

        /// <summary>
        /// Converts this instance to code
        /// </summary>
        /// <param name="testMethod"></param>
        public void ToCodeInit(CodeMemberMethod testMethod)
        {
            TestMethod.Statements.Add(
                new CodeCommentStatement(HANDLE_PLACE_COMMENT));

            testMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            string varName = GetUniqueVarName("fileDialog");

            // BindData
            object fileUploadPathObj = BindDataCode("FileUploadPath");
            // BindDataCode yields a DataBound when the path comes from a data source, which gives
            // an expression that reads the data at run time. It yields a NonBound for a fixed
            // value, which becomes a string literal. Any other result leaves the argument null.
            CodeExpression fileUploadExp = null;
            if (fileUploadPathObj is DataBound)
            {
                fileUploadExp = (fileUploadPathObj as DataBound).GetDataStatement(CodeGenMode, CodeGenLang);
            }
            else if (fileUploadPathObj is NonBound)
            {
                fileUploadExp = new CodePrimitiveExpression((fileUploadPathObj as NonBound).PropertyValue);
            }

            // Create Statement
            CodeObjectCreateExpression createStmt = new CodeObjectCreateExpression(
                "ArtOfTest.WebAii.Win32.Dialogs.FileUploadDialog",
                new CodeExpression[]
                    {
                        new CodeSnippetExpression("ActiveBrowser"),
                        fileUploadExp,
                        new CodeSnippetExpression(HandleButton.GetType().FullName + "." + HandleButton.ToString())
                    });

            // The emitted button argument is the enum's full type name plus the member, so the
            // default becomes "<full name>.Open".
            CodeVariableDeclarationStatement varDeclStmt =
                new CodeVariableDeclarationStatement(
                    "ArtOfTest.WebAii.Win32.Dialogs.FileUploadDialog", varName, createStmt);

            CodeVariableReferenceExpression varFitImageDialogRef = new CodeVariableReferenceExpression(varName);
            // Saving the reference lets ToCode later emit WaitUntilHandled on this same variable.
            VariableReference = varFitImageDialogRef;
            testMethod.Statements.Add(varDeclStmt);

            // Add it to the DM
            this.InvokeMethod("Manager.DialogMonitor", "AddDialog", GetProjectLanguage(), varFitImageDialogRef);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// VariableReference is set only by ToCodeInit, so the null check decides whether the
        /// declaration and registration still have to be generated before the wait.
        /// </summary>
        public override void ToCode()
        {
            // This means dialog was added through X-Pathing, so
            // we need to create the variable reference here
            // that way we can inject the wait statement below.
            if (VariableReference == null)
            {
                ToCodeInit(TestMethod);
            }

            TestMethod.Statements.Add(
               new CodeCommentStatement("Wait Until Dialog is Handled."));

            InvokeMethod(VariableReference, true,
                "WaitUntilHandled", GetProjectLanguage(), new CodePrimitiveExpression(HandleTimeout));
        }

        /// <summary>
        /// Creates the dialog instances to be used by this handler
        /// </summary>
        /// <param name="browser"></param>
        public override void InitializeDialogs(Core.Browser browser)
        {
            // The path starts empty. The BeforeHandle handler below supplies it from data binding
            // right before handling, so each data-driven iteration uses its own value.
            FileUploadDialog dialog = new FileUploadDialog(browser, string.Empty, HandleButton);

            dialog.BeforeHandle += delegate(object d, EventArgs args)
            {
                (d as FileUploadDialog).FilePath = BindData<string>("FileUploadPath");
            };

            // Clearing first keeps the batch at this one dialog even if InitializeDialogs runs
            // again; the base call comes only after the batch is filled.
            DialogBatch.Dialogs.Clear();
            DialogBatch.Dialogs.Add(dialog);
            base.InitializeDialogs(browser);
        }

        /// <summary>
        /// Only Close, Open and Cancel pass. Any other button, OK for example, returns false with
        /// the message in error.
        /// </summary>
        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            error = string.Empty;
            if (button == DialogButton.Close ||
                button == DialogButton.Open ||
                button == DialogButton.Cancel)
            {
                return true;
            }

            error = "FileUpload dialog can only have dismiss button of types : OPEN, CANCEL & CLOSE.";
            return false;
        }

        #endregion

        #region Properties

        [Category("Upload")]
        [DataMember(Name="FileUploadPath")]
        [Description("The file upload path on disk")]
        [DataDriven]
        [PrimaryProperty]
        public string FileUploadPath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // When NativeMethods.User32.MajorVersion is below 6, a note is appended saying the
                // path must be set by hand; otherwise the base description is returned unchanged.
                return base.FriendlyDescription +
                    (NativeMethods.User32.MajorVersion < 6 ?
                        " FileUploadPath property must be set manually." : string.Empty);
            }
        }

        #endregion

        #region IGenerateCode Members

        public override bool SupportsConvertToCode
        {
            get
            {
                return false;
            }
        }

        public override bool HasRequiredValue(string propertyName)
        {
            // Only FileUploadPath is checked, and it counts as present when non-empty; every other
            // property name returns true.
            return propertyName != "FileUploadPath" || !string.IsNullOrEmpty(_filePath);
        }
        #endregion

        #region IInterceptTranslation Members

        /// <summary>
        /// Intercepts design element translation so subscribing elements can provide
        /// special translation behavior.
        /// </summary>
        /// <param name="existingDescriptor">The final descriptor (after test refactoring)</param>
        /// <param name="stopTranslation">
        /// Indicates that the translation process should be stopped.
        /// </param>
        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            stopTranslation = false;
            Type type = existingDescriptor.GetType();
            // The existing descriptor is matched by its type name only, and its FileUploadPath is
            // set through reflection. Translation is stopped only when that property exists and
            // has received this step's path.
            if (type.Name == "AsyncUploadUploadFileAction")
            {
                PropertyInfo getInfo = type.GetProperty("FileUploadPath");
                if (getInfo != null)
                {
                    getInfo.SetValue(existingDescriptor,
                        this.FileUploadPath, null);
                    stopTranslation = true;
                }
            }
        }
        #endregion
    }
}
