/*
 * Describes a step that handles any dialog matched by title, with optional partial-title matching
 * and optional text found in a child window. HandleButtonMethod chooses how the dismiss button is
 * found: by id, by partial text, or neither. That choice drives three things that must stay
 * consistent: which of ButtonId and ButtonPartialText are editable (UpdateReadonlyFields), which
 * button values InitializeDialogs puts on the live GenericDialog, and which assignments ToCodeInit
 * emits. ToCodeInit declares the dialog variable, records it in VariableReference and registers it
 * with Manager.DialogMonitor; ToCode then waits on that variable.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Class used to describe a generics dialog
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    internal class GenericDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode
    {
        #region Fields

        #region Serialized
        /// <summary>
        /// Field initializers do not run when a data contract is deserialized, so OnDeserializing
        /// sets these defaults again.
        /// </summary>
        private string _dialogTitle;
        private IdentifyHandleButtonMethod _handleButtonMethod = IdentifyHandleButtonMethod.NoneCloseDialog;
        private string _childWindowTextContent = string.Empty;
        private string _buttonTextToClick = string.Empty;
        /// <summary>
        /// -1 means no button id. InitializeDialogs writes -1 to clear the id, and ToCodeInit tests
        /// ButtonId against -1.
        /// </summary>
        private int _buttonIdToClick = -1;
        private bool _matchPartialTitle = true;
        private TechnologyType _technologyType = TechnologyType.Web;
        #endregion
        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        public GenericDialogHandlerDescriptor()
            : base(DialogType.Generic)
        {
             // Applies the read-only flags for the default NoneCloseDialog method, so ButtonId and
             // ButtonPartialText both start read-only in the property grid.
             UpdateReadonlyFields(_handleButtonMethod);
        }

        #region Serialization

        /// <summary>
        /// Runs before stored values are read, because the object is created without the
        /// constructor or field initializers. _dialogTitle ends up empty rather than null when no
        /// title is stored.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // if more properties - need to set them to defaults.
            _handleButtonMethod = IdentifyHandleButtonMethod.NoneCloseDialog;
            _matchPartialTitle = true;
            _buttonIdToClick = -1;
            _buttonTextToClick = string.Empty;
            _dialogTitle = string.Empty;
            _childWindowTextContent = string.Empty;
        }
        #endregion

        /// <summary>
        /// Creates the dialog instances to be used by this handler
        /// </summary>
        /// <param name="browser"></param>
        public override void InitializeDialogs(Core.Browser browser)
        {
            // Explicitly handle value datadriven
            GenericDialog dialog =
                new GenericDialog(browser, BindData<string>("DialogTitle"),
                    _matchPartialTitle,
                    BindData<string>("ChildWindowTextContent"));

            // Values come from BindData, so data-driven sources are read at run time. Only the
            // field matching HandleButtonMethod is set, and the other is cleared to -1 or empty,
            // so the dialog never carries both. With NoneCloseDialog both are cleared, even if
            // ButtonId or ButtonPartialText hold values.
            if (_handleButtonMethod == IdentifyHandleButtonMethod.ButtonId)
            {
                dialog.ButtonId = BindData<int>("ButtonId");
                dialog.ButtonText = string.Empty;
            }
            else if (_handleButtonMethod == IdentifyHandleButtonMethod.ButtonPartialText)
            {
                dialog.ButtonText = BindData<string>("ButtonPartialText");
                dialog.ButtonId = -1;
            }
            else
            {
                dialog.ButtonId = -1;
                dialog.ButtonText = string.Empty;
            }

            // The batch is replaced rather than appended to, so it holds this single dialog when
            // base initialization runs.
            DialogBatch.Dialogs.Clear();
            DialogBatch.Dialogs.Add(dialog);
            base.InitializeDialogs(browser);
        }

        /// <summary>
        /// Creates the dialog instances to be used by this handler
        /// </summary>
        /// <param name="application"></param>
        public override void InitializeDialogs(WpfApplication application)
        {
            // Note that data-driven variables are already evaluated in the called method so it should be fine.
            this.InitializeDialogs((Core.Browser)null);

            // Handled Dialogs
            foreach (IDialog d in DialogBatch.Dialogs)
            {
                ((BaseDialog)d).ParentProcessId = application.Process.Id;
            }
        }

        #region IGeneratePreTestInitCode
        /// <summary>
        /// Converts this instance to code
        /// </summary>
        /// <param name="testMethod"></param>
        public void ToCodeInit(CodeMemberMethod testMethod)
        {
            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            // Declare variable
            string varName = GetUniqueVarName("genericDialog");

            // The first constructor argument is emitted as a raw snippet: ActiveApplication for a
            // WPF test, ActiveBrowser otherwise.
            string browserType = "ActiveBrowser";
            if (OwnerTest.TestType == TestType.Wpf)
            {
                browserType = "ActiveApplication";
            }

            // Create Statement
            CodeObjectCreateExpression createStmt = new CodeObjectCreateExpression("GenericDialog",
                new CodeExpression[]
                    {
                        new CodeSnippetExpression(browserType), new CodePrimitiveExpression(_dialogTitle ?? string.Empty),
                        new CodePrimitiveExpression(_matchPartialTitle),
                        new CodePrimitiveExpression(_childWindowTextContent ?? string.Empty)
                    });

            // Unlike InitializeDialogs, the generated code uses the stored literal values rather
            // than bound data. A null title or child text becomes an empty string.
            CodeVariableDeclarationStatement varDeclStmt =
                new CodeVariableDeclarationStatement("GenericDialog", varName, createStmt);

            CodeVariableReferenceExpression varGenericDialogRef = new CodeVariableReferenceExpression(varName);
            // Recorded so ToCode can append WaitUntilHandled on this variable.
            VariableReference = varGenericDialogRef;
            TestMethod.Statements.Add(varDeclStmt);

            // Set Button info if any
            if (_handleButtonMethod == IdentifyHandleButtonMethod.ButtonId)
            {
                // The ButtonId method emits an assignment of the stored id, and ButtonPartialText
                // emits an assignment of the stored text.
                CodeAssignStatement varAssignStmt =
                    new CodeAssignStatement(new CodePropertyReferenceExpression(varGenericDialogRef, "ButtonId"),
                        new CodePrimitiveExpression(_buttonIdToClick));
                TestMethod.Statements.Add(varAssignStmt);
            }
            else if (_handleButtonMethod == IdentifyHandleButtonMethod.ButtonPartialText)
            {
                CodeAssignStatement varAssignStmt =
                    new CodeAssignStatement(new CodePropertyReferenceExpression(varGenericDialogRef, "ButtonText"),
                        new CodePrimitiveExpression(_buttonTextToClick));
                TestMethod.Statements.Add(varAssignStmt);
            }
            else if (_handleButtonMethod == IdentifyHandleButtonMethod.NoneCloseDialog)
            {
                // With NoneCloseDialog, an id other than -1 is still emitted, or failing that a
                // non-empty partial text; if neither is set, no assignment is added. For example,
                // ButtonId 2 with text "Yes" emits only the ButtonId = 2 assignment.
                if (this.ButtonId != -1)
                {
                    CodeAssignStatement varAssignStmt =
                    new CodeAssignStatement(new CodePropertyReferenceExpression(varGenericDialogRef, "ButtonId"),
                        new CodePrimitiveExpression(_buttonIdToClick));
                    TestMethod.Statements.Add(varAssignStmt);
                }
                else if (!string.IsNullOrEmpty(this.ButtonPartialText))
                {
                    CodeAssignStatement varAssignStmt =
                    new CodeAssignStatement(new CodePropertyReferenceExpression(varGenericDialogRef, "ButtonText"),
                        new CodePrimitiveExpression(_buttonTextToClick));
                    TestMethod.Statements.Add(varAssignStmt);
                }
            }

            // Add it to the DM
            this.InvokeMethod("Manager.DialogMonitor", "AddDialog", GetProjectLanguage(), varGenericDialogRef);
        }
        #endregion

        /// <summary>
        /// ToCodeInit is what sets VariableReference; when it has not run yet, it runs here first
        /// so the wait call has a variable to target.
        /// </summary>
        public override void ToCode()
        {
            // This means dialog was added from X-Pathing, so
            // we need to create the variable reference here
            // that way we can inject the wait statement below.
            if (VariableReference == null)
            {
                ToCodeInit(null);
            }

            TestMethod.Statements.Add(
               new CodeCommentStatement("Wait Until Dialog is Handled."));

            // The generated wait is bounded by HandleTimeout.
            InvokeMethod(VariableReference, true,
                "WaitUntilHandled", GetProjectLanguage(),
                new CodePrimitiveExpression(HandleTimeout));
        }

        /// <summary>
        /// Every button is accepted; the button actually pressed follows from HandleButtonMethod
        /// and the ButtonId and ButtonPartialText values.
        /// </summary>
        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            error = string.Empty;
            return true;
        }

        /// <summary>
        /// Backed by _technologyType, which defaults to Web and can be changed through this setter.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get
            {
                return _technologyType;
            }
            set
            {
                _technologyType = value;
            }
        }

        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst
        {
            get { return SearchElementOrderType.False; }
        }

        #region Properties


        [Category("Handle Button")]
        [DataMember(Name = "HandleButtonMethod")]
        [Description("Identification method of the handle button. NoneCloseDialog simply attempts to knock down the dialog using the Close button")]
        [RefreshProperties(RefreshProperties.All)]
        public IdentifyHandleButtonMethod HandleButtonMethod
        {
            get
            {
                return _handleButtonMethod;
            }
            set
            {
                // The read-only flags change together with the method. RefreshProperties.All makes
                // the property grid re-read every property, so the change shows at once.
                _handleButtonMethod = value;
                UpdateReadonlyFields(value);
                OnPropertyChanged("HandleButtonMethod");
            }
        }

        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Required: HasRequiredValue fails for DialogTitle while it is empty. InitializeDialogs
        /// reads it through BindData, while generated code embeds the stored value.
        /// </summary>
        [Category("Dialog Identification")]
        [DataMember(Name = "DialogTitle")]
        [Description("The dialog title to look for to identify this dialog")]
        [DataDriven]
        public string DialogTitle
        {
            get
            {
                return _dialogTitle;
            }
            set
            {
                _dialogTitle = value;
                OnPropertyChanged("DialogTitle");
            }
        }

        [Category("Dialog Identification")]
        [DataMember(Name = "MatchPartialTitle")]
        [Description("Use partial text matching to match the dialog title")]
        [PrimaryProperty]
        public bool MatchPartialTitle
        {
            get
            {
                return _matchPartialTitle;
            }
            set
            {
                _matchPartialTitle = value;
                OnPropertyChanged("MatchPartialTitle");
            }
        }

        /// <summary>
        /// Passed as the fourth GenericDialog constructor argument: bound at run time, literal in
        /// generated code.
        /// </summary>
        [Category("Dialog Identification")]
        [DataMember(Name = "ChildWindowTextContent")]
        [Description("A partial text that might be found on that dialog. This can help isolate this dialog from other dialogs that might have similar titles.")]
        [DataDriven]
        public string ChildWindowTextContent
        {
            get
            {
                return _childWindowTextContent;
            }
            set
            {
                _childWindowTextContent = value;
                OnPropertyChanged("ChildWindowTextContent");
            }
        }

        /// <summary>
        /// Serialized under the name ButtonTextToClick. It is editable only while
        /// HandleButtonMethod is ButtonPartialText.
        /// </summary>
        [Category("Handle Button")]
        [DataMember(Name = "ButtonTextToClick")]
        [Description("The button text to use when 'IdentifyHandleButtonMethod=ButtonPartialText'")]
        [DataDriven]
        public string ButtonPartialText
        {
            get
            {
                return _buttonTextToClick;
            }
            set
            {
                _buttonTextToClick = value;
                OnPropertyChanged("ButtonTextToClick");
            }
        }

        /// <summary>
        /// Editable only while HandleButtonMethod is ButtonId; -1 stands for no id.
        /// </summary>
        [Category("Handle Button")]
        [DataMember(Name = "ButtonId")]
        [Description("The button id to use when 'IdentifyHandleButtonMethod=ButtonId'")]
        [DataDriven]
        public int ButtonId
        {
            get
            {
                return _buttonIdToClick;
            }
            set
            {
                _buttonIdToClick = value;
                OnPropertyChanged("ButtonIdToClick");
            }
        }


        /// <summary>
        /// Fixed to Close and hidden from the grid; the actual button choice comes from
        /// HandleButtonMethod.
        /// </summary>
        [Browsable(false)]
        public DialogButton HandleButton
        {
            get
            {
                return DialogButton.Close;
            }
        }

        #endregion



        #region Behavior
        /// <summary>
        /// ButtonId makes only ButtonId editable, ButtonPartialText makes only ButtonPartialText
        /// editable, and NoneCloseDialog makes both read-only. Any other value leaves the flags as
        /// they were.
        /// </summary>
        private void UpdateReadonlyFields(IdentifyHandleButtonMethod method)
        {
            switch (method)
            {
                case (IdentifyHandleButtonMethod.ButtonId):
                    {
                        DynamicReadOnlyProperties["ButtonPartialText"] = true;
                        DynamicReadOnlyProperties["ButtonId"] = false;
                    } break;
                case (IdentifyHandleButtonMethod.ButtonPartialText):
                    {
                        DynamicReadOnlyProperties["ButtonPartialText"] = false;
                        DynamicReadOnlyProperties["ButtonId"] = true;
                    } break;
                case (IdentifyHandleButtonMethod.NoneCloseDialog):
                    {
                        DynamicReadOnlyProperties["ButtonPartialText"] = true;
                        DynamicReadOnlyProperties["ButtonId"] = true;
                    } break;
            }
        }
        #endregion

        #region IGenerateCode
        public override bool SupportsConvertToCode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Only DialogTitle is checked and must be non-empty; every other property name returns
        /// true.
        /// </summary>
        public override bool HasRequiredValue(string propertyName)
        {
            return propertyName != "DialogTitle" || !string.IsNullOrEmpty(_dialogTitle);
        }
        #endregion
    }
}
