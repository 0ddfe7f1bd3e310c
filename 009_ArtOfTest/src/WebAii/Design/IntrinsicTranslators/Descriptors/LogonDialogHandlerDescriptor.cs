/*
 * Describes a step that answers a logon dialog with a user name, a password and a dismiss button,
 * OK by default. For direct runs, InitializeDialogs creates a LogonDialog, and
 * logonDialog_BeforeHandle fills in, just before handling, the bound user name plus either the
 * bound password or the one decrypted from _cipher. For code, ToCodeInit declares and registers
 * the dialog variable and ToCode waits on it. Turning Encrypt on stores the password as a cipher,
 * masks the Password getter, and locks Password and Encrypt through SetReadOnlyProperties, which
 * is applied again after deserialization.
 */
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
    /// Used to Handle a Basic Logon Dialog Window.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    internal class LogonDialogHandlerDescriptor : DialogHandlerDescriptor, IGeneratePreTestInitCode
    {
        private string _userName;
        private string _password;
        private bool _encrypt;
        /// <summary>
        /// Encrypt is order 0 and UserName and Password are order 1, so the stored cipher is read
        /// last. It replaces whatever the Encrypt setter computed while the password had not been
        /// loaded yet.
        /// </summary>
        [DataMember(Order = 2)]
        //Used to decipher password when user chooses to encrypt password.
        private byte[] _cipher;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public LogonDialogHandlerDescriptor()
            : base(DialogType.Logon)
        {
            this.HandleButton = DialogButton.OK;
        }

        #region Properties
        [Category("Logon")]
        [DataMember(Name = "UserName", Order = 1)]
        [Description("The username to use to logon")]
        [DataDriven]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }


        [Category("Logon")]
        [DataMember(Name="Password", Order=1)]
        [Description("The password to use to logon. Can be encrypted by setting the Encrypt property to 'true'.")]
        [PasswordPropertyText(true)]
        [DataDriven]
        public string Password
        {
            get
            {
                // While encryption is on, the getter returns the mask. A serialized Password
                // therefore holds "*****", and the real value travels in _cipher.
                if (_encrypt)
                {
                    return "*****";
                }
                
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        [Description("When set, will encrypt text typed into logon dialog password field. Once set to true 'Encrypt' property cannot be changed to false, 'Password' property cannot be modified and current step cannot be converted to code.")]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [DataMember(Order=0)]
        public bool Encrypt
        {
            get { return _encrypt; }
            // Turning encryption on encrypts the current _password and locks the fields. Setting
            // false only clears the flag and leaves _cipher as it was.
            set
            {
                _encrypt = value;
                if (_encrypt) 
                {
                    _cipher = Encryptor.Encrypt(_password);
                    SetReadOnlyProperties();
                };   
                OnPropertyChanged("Encrypt");
            }
        }

        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }


        
        #endregion

        /// <summary>
        /// Creates the dialog instances to be used by this handler
        /// </summary>
        /// <param name="browser"></param>
        public override void InitializeDialogs(Core.Browser browser)
        {
            // The dialog starts with the stored fields; logonDialog_BeforeHandle overwrites the
            // user name and password right before handling.
            LogonDialog dialog =
                LogonDialog.CreateLogonDialog(browser, _userName, _password, HandleButton);

            dialog.BeforeHandle += logonDialog_BeforeHandle;

            // Clearing keeps a single dialog in the batch across repeated initialization.
            DialogBatch.Dialogs.Clear();
            DialogBatch.Dialogs.Add(dialog);
            base.InitializeDialogs(browser);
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


            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));

            // Declare variable
            string varName = GetUniqueVarName("logonDialog");

            // Create Statement
            CodeObjectCreateExpression createStmt = new CodeObjectCreateExpression("LogonDialog",
                new CodeExpression[]
                    {
                        new CodeSnippetExpression("ActiveBrowser"), new CodePrimitiveExpression(_userName ?? string.Empty),
                        new CodePrimitiveExpression(_password ?? string.Empty),
                        new CodeSnippetExpression(HandleButton.GetType().Name + "." + HandleButton.ToString())
                    });

            // Generated code embeds the stored user name and password as literals, with null
            // becoming an empty string. The button is written as its enum type name and member,
            // such as DialogButton.OK.
            CodeVariableDeclarationStatement varDeclStmt =
                new CodeVariableDeclarationStatement("LogonDialog", varName, createStmt);

            CodeVariableReferenceExpression varLogonDialogRef = new CodeVariableReferenceExpression(varName);
            VariableReference = varLogonDialogRef;
            TestMethod.Statements.Add(varDeclStmt);

            // Add it to the DM
            this.InvokeMethod("Manager.DialogMonitor", "AddDialog", GetProjectLanguage(), varLogonDialogRef);
        }
        #endregion

        /// <summary>
        /// Uses the VariableReference that ToCodeInit set; the wait is bounded by HandleTimeout.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(
               new CodeCommentStatement("Wait Until Dialog is Handled."));

            InvokeMethod(VariableReference, true,
                "WaitUntilHandled", GetProjectLanguage(), new CodePrimitiveExpression(HandleTimeout));
        }

        /// <summary>
        /// OK, Cancel and Close pass; any other button returns false with a message in error.
        /// </summary>
        public override bool ButtonAllowed(DialogButton button, out string error)
        {
            error = string.Empty;
            if (button == DialogButton.OK ||
                button == DialogButton.Cancel ||
                button == DialogButton.Close)
            {
                return true;
            }   

            error = "Logon dialog  button can only be one of the following: OK, CANCEL or CLOSE.";
            return false;
        }

        /// <summary>
        /// UserName and Password must both be non-empty, and any other name returns true. With
        /// Encrypt on, _password still holds its value, so the Password check still passes.
        /// </summary>
        public override bool HasRequiredValue(string propertyName)
        {
            if (propertyName == "UserName")
            {
                return !string.IsNullOrEmpty(_userName);
            }
            return propertyName != "Password" || !string.IsNullOrEmpty(_password);
        }

        void logonDialog_BeforeHandle(object sender, EventArgs e)
        {
            (sender as LogonDialog).UserName = BindData<String>("UserName");
            // With Encrypt on, the password comes from decrypting _cipher instead of from data
            // binding, so a data-driven password is not used in that case.
            string passwordStr = _encrypt ? Encryptor.Decrypt(_cipher) : BindData<string>("Password");
            (sender as LogonDialog).Password = passwordStr;
        }

        #region Serialization
        /// <summary>
        /// Deserialization bypasses the constructor, so the dialog type, the OK button and empty
        /// credentials are set here before stored values overwrite them.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            this.DialogType = DialogType.Logon;
            this.HandleButton = DialogButton.OK;
            _userName = string.Empty;
            _password = string.Empty;
        }

        /// <summary>
        /// Runs after every member, Encrypt included, has been loaded, so the read-only flags match
        /// the restored state.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext sc)
        {
            SetReadOnlyProperties();
        }
        #endregion

        #region Behavior
        /// <summary>
        /// Password is read-only exactly while encryption is on. Encrypt is only ever set read-only
        /// here and never released, so once locked it stays locked.
        /// </summary>
        private void SetReadOnlyProperties() 
        {
            DynamicReadOnlyProperties["Password"] = _encrypt;
            
            if (_encrypt)
            {
                DynamicReadOnlyProperties["Encrypt"] = true;
            }
        }
        #endregion
    }
}
