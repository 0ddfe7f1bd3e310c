/*
 * Sets up handling of the browser's before-unload confirmation dialog, clicking OK unless another
 * button is chosen. At run time InitializeDialogs replaces the dialog batch with a single
 * OnBeforeUnloadDialog bound to the browser and the chosen button, then runs the base setup. For
 * generated code, ToCodeInit declares a dialog variable, registers it with Manager.DialogMonitor
 * and records it in VariableReference. ToCode then emits WaitUntilHandled on that variable,
 * calling ToCodeInit first when no variable has been recorded. ButtonAllowed accepts only OK,
 * CANCEL or CLOSE.
 */
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    using System;
    using System.CodeDom;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Win32.Dialogs;
    using ArtOfTest.Common.Design.CodeGeneration;
    using ArtOfTest.Common.Design;

    [Serializable]
    [DataContract(Namespace = "http://schemas.example/schemas/WebAiiDesignCanvas/2.1.0")]
    internal class OnBeforeUnloadDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode
    {
        #region Constructor

        public OnBeforeUnloadDialogHandlerDescriptor() : base(DialogType.OnBeforeUnload)
        {
            // OK is the default button for a newly built handler.
            this.HandleButton = DialogButton.OK;
        }

        #endregion

        #region Deserialization

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            // Deserialization skips the constructor, so defaults are set here before stored
            // members are applied; DialogType is set to OnBeforeUnload here.
            this.DialogType = DialogType.OnBeforeUnload;
            this.HandleButton = DialogButton.OK;
        }

        #endregion

        #region DialogHandlingDescriptor Implementation

        public override void InitializeDialogs(Browser browser)
        {
            // Clearing first keeps exactly one dialog in the batch, even if initialization runs
            // more than once.
            this.DialogBatch.Dialogs.Clear();
            this.DialogBatch.Dialogs.Add( OnBeforeUnloadDialog.CreateOnBeforeUnloadDialog( browser, this.HandleButton));

            base.InitializeDialogs(browser);
        }

        #region Code Generation

        /// <summary>
        /// Statements are added to the TestMethod property rather than to the testMethod argument,
        /// which is why ToCode can pass null.
        /// </summary>
        public void ToCodeInit(CodeMemberMethod testMethod)
        {
            TestMethod.Statements.Add(new CodeCommentStatement(HANDLE_PLACE_COMMENT));
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // OnBeforeUnloadDialog onBeforeUnloadDialog = OnBeforeUnloadDialog.CreateOnBeforeUnloadDialog...
            //
            string varName = GetUniqueVarName("onBeforeUnloadDialog");
            // The button is written as its enum type's full name plus the member, for example
            // "ArtOfTest.WebAii.Win32.Dialogs.DialogButton.OK".
            CodeExpression createloginDialogMethodInvoke = this.InvokeMethod(
                        "ArtOfTest.WebAii.Win32.Dialogs.OnBeforeUnloadDialog",
                        false, // not var
                        "CreateOnBeforeUnloadDialog",
                            new CodePropertyReferenceExpression(
                                    new CodeThisReferenceExpression(),
                                    "ActiveBrowser"),
                            new CodeSnippetExpression(this.HandleButton.GetType().FullName + "." + this.HandleButton.ToString()));
            CodeVariableDeclarationStatement createLogonDialogStatement = new CodeVariableDeclarationStatement(
                typeof(OnBeforeUnloadDialog), varName, createloginDialogMethodInvoke);
            CodeVariableReferenceExpression reference = new CodeVariableReferenceExpression(varName);
            // Recording the reference tells ToCode that the declaration already exists and gives
            // it the variable to call.
            this.VariableReference = reference;

            TestMethod.Statements.Add(createLogonDialogStatement);

            base.InvokeMethod("Manager.DialogMonitor", "AddDialog", GetProjectLanguage(), reference);
        }

        public override void ToCode()
        {
            // When no pre-test init code was generated, the declaration and registration are
            // emitted inline just before the wait.
            if (this.VariableReference == null)
            {
                ToCodeInit(null);
            }

            TestMethod.Statements.Add(new CodeCommentStatement("Wait Until Dialog is Handled"));
            // Emits a WaitUntilHandled call on the dialog variable, passing HandleTimeout as a
            // literal.
            base.InvokeMethod((CodeExpression)this.VariableReference, true, "WaitUntilHandled", GetProjectLanguage(), new CodePrimitiveExpression(this.HandleTimeout));
        }

        #endregion

        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            bool allowed = false;
            error = string.Empty;

            switch (button)
            {
				
            case ArtOfTest.WebAii.Win32.Dialogs.DialogButton.OK:
            case ArtOfTest.WebAii.Win32.Dialogs.DialogButton.CANCEL:
            case ArtOfTest.WebAii.Win32.Dialogs.DialogButton.CLOSE:
                allowed = true;
                break;
            // Any other button is rejected, and the error text lists the three accepted buttons.
            default:
                error = "OnBeforeUnload dialog button can only be one of the following: OK, CANCEL or CLOSE.";
                break;
            }

            return allowed;
        }

        #endregion

        #region IWebTestCodeGeneration Overrides

        /// <summary>
        /// Always returns false for this descriptor.
        /// </summary>
        public override bool SupportsConvertToCode
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
