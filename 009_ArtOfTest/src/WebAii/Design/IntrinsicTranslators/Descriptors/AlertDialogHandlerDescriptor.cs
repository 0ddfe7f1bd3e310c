using System;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Handles the alert dialog that the page opens: dismisses it with HandleButton (OK by default).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.1.0")]
    internal class AlertDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlertDialogHandlerDescriptor()
            : base(DialogType.Alert)
        {
            HandleButton = DialogButton.OK;
        }

        #region IDeserializedCallback Members
        /// <summary>
        /// DataContract deserialization does not run constructors, so the constructor's defaults
        /// are reapplied here before members are read. A serialized HandleButton then overwrites
        /// the OK default.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            DialogType = DialogType.Alert;
            HandleButton = DialogButton.OK;
        }
        #endregion

        /// <summary>
        /// Generate the actual dialogs that this object supports
        /// </summary>
        /// <param name="browser"></param>
        public override void InitializeDialogs(Browser browser)
        {
            // Clearing first means repeated initialization leaves exactly one alert dialog in
            // the batch instead of piling up duplicates.
            DialogBatch.Dialogs.Clear();
            IDialog sd = AlertDialog.CreateAlertDialog(browser, HandleButton);
            DialogBatch.Dialogs.Add(sd);

            // The base call runs only after the batch holds its single alert dialog.
            base.InitializeDialogs(browser);
        }

        #region CG Logic
        /// <summary>
        /// Generate the Init code
        /// </summary>
        public void ToCodeInit(System.CodeDom.CodeMemberMethod testMethod)
        {
            TestMethod.Statements.Add(new CodeCommentStatement(HANDLE_PLACE_COMMENT));
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            // A unique name keeps two alert handlers in one test method from declaring the same
            // variable.
            var varname = GetUniqueVarName("alertDialog");

            // The button is emitted as "TypeName.Member" source text, for example
            // "DialogButton.OK".
            var dlgCreationExpr = new CodeObjectCreateExpression("AlertDialog",
                new CodeSnippetExpression("ActiveBrowser"),
                new CodeSnippetExpression(HandleButton.GetType().Name + "." + HandleButton.ToString()));

            var varDecl = new CodeVariableDeclarationStatement("AlertDialog", varname, dlgCreationExpr);
            // ToCode emits WaitUntilHandled on this stored variable, so ToCodeInit must run before
            // ToCode.
            VariableReference = new CodeVariableReferenceExpression(varname);
            TestMethod.Statements.Add(varDecl);

            this.InvokeMethod("Manager.DialogMonitor", "AddDialog", GetProjectLanguage(), VariableReference);
        }

        /// <summary>
        /// convert this instance to csharp code
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement("Wait Until Dialog is Handled."));

            this.InvokeMethod(VariableReference, true, "WaitUntilHandled", GetProjectLanguage(), new CodePrimitiveExpression(HandleTimeout));
        }
        #endregion

        /// <summary>
        /// Check if the button param is allowed. An error message is returned if
        /// a button is not allowed
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            error = string.Empty;

            // An alert has only its OK button and its close box: OK and CLOSE pass with an empty error.
            // Any other button returns false with a message.
            switch (button)
            {
                case DialogButton.OK:
                case DialogButton.CLOSE:
                    {
                        break;
                    }
                default:
                    {
                        error = "Alert dialogs can only be dismissed using an OK or CLOSE button";
                        return false;
                    }
            }

            return true;
        }


        /// <summary>
        /// Returns true if this dialog can be handled using the wrapped js dialog
        /// onbefore* functions.
        /// 
        /// Wrapped js dialogs are alert, confirm, and prompt
        /// </summary>
        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }
    }
}
