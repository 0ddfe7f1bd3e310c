/*
 * Runs a wizard dialog for licensing a product: starting a trial, entering an activation key,
 * installing a license file, and showing activation progress, failure or success. Each step is a
 * panel with the same bounds, placed beside a fixed image and above a shared Back/Next/Cancel
 * strip. Each step also has a state object built with a reference to this form. The three buttons
 * do no work themselves; they forward to whichever WindowState object is current, so the step
 * logic lives in those state objects. On load the form hides itself, builds the trial data and the
 * states, initializes the Initial state, then shows itself.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using System.Windows.Forms;
using ArtOfTest.Licensing.Exceptions;
using ArtOfTest.Licensing.Properties;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

#endregion

namespace ArtOfTest.Licensing
{
    internal class ActivationForm : Form
    {
        #region Private Fields
        private IContainer components;
        internal Button btnNext;
        internal Button btnBack;
        internal Button btnCancel;
        internal Label label1;
        internal Panel pActivate;
        internal Label lblEnterActivation;
        internal Panel pActivationSuccess;
        internal Label lblSuccess;
        internal Panel pActivating;
        internal ProgressBar activationProgress;
        internal Label lblActivatingText;
        internal Panel pActivationFailure;
        internal Label lblActivationFailureResultText;
        internal Label lblLicenseType;
        internal Label lblNumberOfTrialDays;
        internal Panel pButtons;
        internal Panel pInitial;
        internal RadioButton radioActivate;
        internal RadioButton radioTrial;
        internal Panel pImage;
        internal MaskedTextBox txtActivationKey;
        internal RadioButton radioServerLicense;
        internal RadioButton radioMachineLicense;
        internal RadioButton radioManualActivation;
        internal RadioButton radioInstallLicenseFile;
        internal Panel pLicenseFileInstall;
        private Label txtSelectFile;
        internal TextBox txtFileLocation;
        internal Button btnBrowse;
        internal OpenFileDialog openLicenseFileDialog;
        private LinkLabel linkLabel1;
        internal Panel pTrialActivate;
        private Label label2;
        internal TextBox txtEmailAddress;
        internal BackgroundWorker activationThread;
        internal TextBox txtManualActivationKey;
        internal LinkLabel linkCopy;
        internal Label lblError;

        /// <summary>
        /// Must be set before any Back, Next or Cancel click reaches the handlers below, since each
        /// one calls into it without a check.
        /// </summary>
        private WindowState _currentState;
        /// <summary>
        /// One object per wizard step, each created in InitializeStates with this form passed in so
        /// it can reach the controls.
        /// </summary>
        private Initial _initial;
        private Activate _activate;
        private pLicenseFile _licenseFile;
        private Activating _activating;
        private TrialActivate _trialActivate;
        private ActivationFailure _activationFailure;
        private ActivationSuccess _activationSuccess;
        private int _productId;
        /// <summary>
        /// Built in the load handler from _productId; null until the form has loaded.
        /// </summary>
        private Trial _trialInfo;
        #endregion

        #region Initialization
        /// <summary>
        /// The null check matters because components is never assigned in this class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every step panel is placed at (168,1) with size 353x311, so the steps overlap in one
        /// area beside pImage and above pButtons. Layout is suspended while controls are built and
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pInitial = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblNumberOfTrialDays = new System.Windows.Forms.Label();
            this.radioInstallLicenseFile = new System.Windows.Forms.RadioButton();
            this.radioActivate = new System.Windows.Forms.RadioButton();
            this.radioTrial = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pActivate = new System.Windows.Forms.Panel();
            this.radioServerLicense = new System.Windows.Forms.RadioButton();
            this.lblLicenseType = new System.Windows.Forms.Label();
            this.radioMachineLicense = new System.Windows.Forms.RadioButton();
            this.txtActivationKey = new System.Windows.Forms.MaskedTextBox();
            this.lblEnterActivation = new System.Windows.Forms.Label();
            this.pImage = new System.Windows.Forms.Panel();
            this.pButtons = new System.Windows.Forms.Panel();
            this.pActivationSuccess = new System.Windows.Forms.Panel();
            this.lblSuccess = new System.Windows.Forms.Label();
            this.pActivating = new System.Windows.Forms.Panel();
            this.activationProgress = new System.Windows.Forms.ProgressBar();
            this.lblActivatingText = new System.Windows.Forms.Label();
            this.pActivationFailure = new System.Windows.Forms.Panel();
            this.linkCopy = new System.Windows.Forms.LinkLabel();
            this.txtManualActivationKey = new System.Windows.Forms.TextBox();
            this.radioManualActivation = new System.Windows.Forms.RadioButton();
            this.lblActivationFailureResultText = new System.Windows.Forms.Label();
            this.pLicenseFileInstall = new System.Windows.Forms.Panel();
            this.lblError = new System.Windows.Forms.Label();
            this.txtSelectFile = new System.Windows.Forms.Label();
            this.txtFileLocation = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.openLicenseFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pTrialActivate = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEmailAddress = new System.Windows.Forms.TextBox();
            this.activationThread = new System.ComponentModel.BackgroundWorker();
            this.pInitial.SuspendLayout();
            this.pActivate.SuspendLayout();
            this.pButtons.SuspendLayout();
            this.pActivationSuccess.SuspendLayout();
            this.pActivating.SuspendLayout();
            this.pActivationFailure.SuspendLayout();
            this.pLicenseFileInstall.SuspendLayout();
            this.pTrialActivate.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNext.Location = new System.Drawing.Point(303, 7);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBack.Location = new System.Drawing.Point(207, 7);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 25);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(424, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pInitial
            // 
            this.pInitial.Controls.Add(this.linkLabel1);
            this.pInitial.Controls.Add(this.lblNumberOfTrialDays);
            this.pInitial.Controls.Add(this.radioInstallLicenseFile);
            this.pInitial.Controls.Add(this.radioActivate);
            this.pInitial.Controls.Add(this.radioTrial);
            this.pInitial.Controls.Add(this.label1);
            this.pInitial.Location = new System.Drawing.Point(168, 1);
            this.pInitial.Name = "pInitial";
            this.pInitial.Size = new System.Drawing.Size(353, 311);
            this.pInitial.TabIndex = 3;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(189, 295);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(161, 14);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "End User License Agreement";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblNumberOfTrialDays
            // 
            this.lblNumberOfTrialDays.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblNumberOfTrialDays.Font = new System.Drawing.Font("Calibri", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumberOfTrialDays.ForeColor = System.Drawing.Color.Red;
            this.lblNumberOfTrialDays.Location = new System.Drawing.Point(73, 122);
            this.lblNumberOfTrialDays.Name = "lblNumberOfTrialDays";
            this.lblNumberOfTrialDays.Size = new System.Drawing.Size(271, 30);
            this.lblNumberOfTrialDays.TabIndex = 4;
            this.lblNumberOfTrialDays.Text = "(number of days left in trial)";
            // 
            // radioInstallLicenseFile
            // 
            this.radioInstallLicenseFile.AutoSize = true;
            this.radioInstallLicenseFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioInstallLicenseFile.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioInstallLicenseFile.Location = new System.Drawing.Point(55, 187);
            this.radioInstallLicenseFile.Name = "radioInstallLicenseFile";
            this.radioInstallLicenseFile.Size = new System.Drawing.Size(231, 22);
            this.radioInstallLicenseFile.TabIndex = 3;
            this.radioInstallLicenseFile.TabStop = true;
            this.radioInstallLicenseFile.Text = "I have a license file I want to install.";
            this.radioInstallLicenseFile.UseVisualStyleBackColor = true;
            // 
            // radioActivate
            // 
            this.radioActivate.AutoSize = true;
            this.radioActivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioActivate.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioActivate.Location = new System.Drawing.Point(55, 145);
            this.radioActivate.Name = "radioActivate";
            this.radioActivate.Size = new System.Drawing.Size(219, 22);
            this.radioActivate.TabIndex = 2;
            this.radioActivate.TabStop = true;
            this.radioActivate.Text = "I want to activate Design Canvas.";
            this.radioActivate.UseVisualStyleBackColor = true;
            // 
            // radioTrial
            // 
            this.radioTrial.AutoSize = true;
            this.radioTrial.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioTrial.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioTrial.Location = new System.Drawing.Point(55, 103);
            this.radioTrial.Name = "radioTrial";
            this.radioTrial.Size = new System.Drawing.Size(246, 22);
            this.radioTrial.TabIndex = 1;
            this.radioTrial.TabStop = true;
            this.radioTrial.Text = "I want to start my Design Canvas trial.";
            this.radioTrial.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(26, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Choose an option below:";
            // 
            // pActivate
            // 
            this.pActivate.Controls.Add(this.radioServerLicense);
            this.pActivate.Controls.Add(this.lblLicenseType);
            this.pActivate.Controls.Add(this.radioMachineLicense);
            this.pActivate.Controls.Add(this.txtActivationKey);
            this.pActivate.Controls.Add(this.lblEnterActivation);
            this.pActivate.Location = new System.Drawing.Point(168, 1);
            this.pActivate.Name = "pActivate";
            this.pActivate.Size = new System.Drawing.Size(353, 311);
            this.pActivate.TabIndex = 4;
            // 
            // radioServerLicense
            // 
            this.radioServerLicense.AutoSize = true;
            this.radioServerLicense.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioServerLicense.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioServerLicense.Location = new System.Drawing.Point(33, 215);
            this.radioServerLicense.Name = "radioServerLicense";
            this.radioServerLicense.Size = new System.Drawing.Size(112, 22);
            this.radioServerLicense.TabIndex = 4;
            this.radioServerLicense.Text = "Server License";
            this.radioServerLicense.UseVisualStyleBackColor = true;
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.AutoSize = true;
            this.lblLicenseType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblLicenseType.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseType.Location = new System.Drawing.Point(26, 152);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new System.Drawing.Size(139, 19);
            this.lblLicenseType.TabIndex = 3;
            this.lblLicenseType.Text = "Select License Type:";
            // 
            // radioMachineLicense
            // 
            this.radioMachineLicense.AutoSize = true;
            this.radioMachineLicense.Checked = true;
            this.radioMachineLicense.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioMachineLicense.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioMachineLicense.Location = new System.Drawing.Point(33, 187);
            this.radioMachineLicense.Name = "radioMachineLicense";
            this.radioMachineLicense.Size = new System.Drawing.Size(125, 22);
            this.radioMachineLicense.TabIndex = 2;
            this.radioMachineLicense.TabStop = true;
            this.radioMachineLicense.Text = "Machine License";
            this.radioMachineLicense.UseVisualStyleBackColor = true;
            // 
            // txtActivationKey
            // 
            this.txtActivationKey.AsciiOnly = true;
            this.txtActivationKey.BeepOnError = true;
            this.txtActivationKey.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.txtActivationKey.Location = new System.Drawing.Point(26, 103);
            this.txtActivationKey.Mask = "aaaaa-aaaaa-aaaaa-aaaaa-aaaaa";
            this.txtActivationKey.Name = "txtActivationKey";
            this.txtActivationKey.PromptChar = ' ';
            this.txtActivationKey.Size = new System.Drawing.Size(219, 22);
            this.txtActivationKey.TabIndex = 1;
            this.txtActivationKey.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtActivationKey_MouseClick);
            // 
            // lblEnterActivation
            // 
            this.lblEnterActivation.AutoSize = true;
            this.lblEnterActivation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblEnterActivation.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnterActivation.Location = new System.Drawing.Point(26, 60);
            this.lblEnterActivation.Name = "lblEnterActivation";
            this.lblEnterActivation.Size = new System.Drawing.Size(219, 19);
            this.lblEnterActivation.TabIndex = 0;
            this.lblEnterActivation.Text = "Please enter your activation key:";
            // 
            // pImage
            // 
            this.pImage.BackgroundImage = global::ArtOfTest.Licensing.Properties.Resources.welcome;
            this.pImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pImage.Location = new System.Drawing.Point(0, 0);
            this.pImage.Margin = new System.Windows.Forms.Padding(0);
            this.pImage.Name = "pImage";
            this.pImage.Size = new System.Drawing.Size(164, 314);
            this.pImage.TabIndex = 4;
            // 
            // pButtons
            // 
            this.pButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pButtons.Controls.Add(this.btnCancel);
            this.pButtons.Controls.Add(this.btnNext);
            this.pButtons.Controls.Add(this.btnBack);
            this.pButtons.Location = new System.Drawing.Point(0, 313);
            this.pButtons.Name = "pButtons";
            this.pButtons.Size = new System.Drawing.Size(525, 40);
            this.pButtons.TabIndex = 5;
            // 
            // pActivationSuccess
            // 
            this.pActivationSuccess.Controls.Add(this.lblSuccess);
            this.pActivationSuccess.Location = new System.Drawing.Point(168, 1);
            this.pActivationSuccess.Name = "pActivationSuccess";
            this.pActivationSuccess.Size = new System.Drawing.Size(353, 311);
            this.pActivationSuccess.TabIndex = 5;
            // 
            // lblSuccess
            // 
            this.lblSuccess.AutoSize = true;
            this.lblSuccess.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblSuccess.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSuccess.Location = new System.Drawing.Point(19, 81);
            this.lblSuccess.Name = "lblSuccess";
            this.lblSuccess.Size = new System.Drawing.Size(318, 19);
            this.lblSuccess.TabIndex = 0;
            this.lblSuccess.Text = "Design Canvas has been activated successfully.";
            // 
            // pActivating
            // 
            this.pActivating.Controls.Add(this.activationProgress);
            this.pActivating.Controls.Add(this.lblActivatingText);
            this.pActivating.Location = new System.Drawing.Point(168, 1);
            this.pActivating.Name = "pActivating";
            this.pActivating.Size = new System.Drawing.Size(353, 311);
            this.pActivating.TabIndex = 6;
            // 
            // activationProgress
            // 
            this.activationProgress.Location = new System.Drawing.Point(17, 131);
            this.activationProgress.Name = "activationProgress";
            this.activationProgress.Size = new System.Drawing.Size(311, 23);
            this.activationProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.activationProgress.TabIndex = 1;
            // 
            // lblActivatingText
            // 
            this.lblActivatingText.AutoSize = true;
            this.lblActivatingText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblActivatingText.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActivatingText.Location = new System.Drawing.Point(19, 103);
            this.lblActivatingText.Name = "lblActivatingText";
            this.lblActivatingText.Size = new System.Drawing.Size(186, 19);
            this.lblActivatingText.TabIndex = 0;
            this.lblActivatingText.Text = "Activating Design Canvas...";
            // 
            // pActivationFailure
            // 
            this.pActivationFailure.Controls.Add(this.linkCopy);
            this.pActivationFailure.Controls.Add(this.txtManualActivationKey);
            this.pActivationFailure.Controls.Add(this.radioManualActivation);
            this.pActivationFailure.Controls.Add(this.lblActivationFailureResultText);
            this.pActivationFailure.Location = new System.Drawing.Point(168, 1);
            this.pActivationFailure.Name = "pActivationFailure";
            this.pActivationFailure.Size = new System.Drawing.Size(353, 311);
            this.pActivationFailure.TabIndex = 6;
            // 
            // linkCopy
            // 
            this.linkCopy.AutoSize = true;
            this.linkCopy.Location = new System.Drawing.Point(242, 295);
            this.linkCopy.Name = "linkCopy";
            this.linkCopy.Size = new System.Drawing.Size(102, 14);
            this.linkCopy.TabIndex = 3;
            this.linkCopy.TabStop = true;
            this.linkCopy.Text = "Copy to Clipboard";
            // 
            // txtManualActivationKey
            // 
            this.txtManualActivationKey.Location = new System.Drawing.Point(7, 173);
            this.txtManualActivationKey.Multiline = true;
            this.txtManualActivationKey.Name = "txtManualActivationKey";
            this.txtManualActivationKey.Size = new System.Drawing.Size(337, 119);
            this.txtManualActivationKey.TabIndex = 2;
            // 
            // radioManualActivation
            // 
            this.radioManualActivation.AutoSize = true;
            this.radioManualActivation.Checked = true;
            this.radioManualActivation.Location = new System.Drawing.Point(30, 149);
            this.radioManualActivation.Name = "radioManualActivation";
            this.radioManualActivation.Size = new System.Drawing.Size(224, 18);
            this.radioManualActivation.TabIndex = 1;
            this.radioManualActivation.TabStop = true;
            this.radioManualActivation.Text = "Generate manual activation request.";
            this.radioManualActivation.UseVisualStyleBackColor = true;
            // 
            // lblActivationFailureResultText
            // 
            this.lblActivationFailureResultText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblActivationFailureResultText.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActivationFailureResultText.ForeColor = System.Drawing.Color.Red;
            this.lblActivationFailureResultText.Location = new System.Drawing.Point(4, 75);
            this.lblActivationFailureResultText.Name = "lblActivationFailureResultText";
            this.lblActivationFailureResultText.Size = new System.Drawing.Size(346, 68);
            this.lblActivationFailureResultText.TabIndex = 0;
            this.lblActivationFailureResultText.Text = "failureText";
            // 
            // pLicenseFileInstall
            // 
            this.pLicenseFileInstall.Controls.Add(this.lblError);
            this.pLicenseFileInstall.Controls.Add(this.txtSelectFile);
            this.pLicenseFileInstall.Controls.Add(this.txtFileLocation);
            this.pLicenseFileInstall.Controls.Add(this.btnBrowse);
            this.pLicenseFileInstall.Location = new System.Drawing.Point(168, 1);
            this.pLicenseFileInstall.Name = "pLicenseFileInstall";
            this.pLicenseFileInstall.Size = new System.Drawing.Size(353, 311);
            this.pLicenseFileInstall.TabIndex = 6;
            // 
            // lblError
            // 
            this.lblError.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(7, 187);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(343, 87);
            this.lblError.TabIndex = 10;
            // 
            // txtSelectFile
            // 
            this.txtSelectFile.AutoSize = true;
            this.txtSelectFile.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSelectFile.Location = new System.Drawing.Point(3, 75);
            this.txtSelectFile.Name = "txtSelectFile";
            this.txtSelectFile.Size = new System.Drawing.Size(249, 19);
            this.txtSelectFile.TabIndex = 9;
            this.txtSelectFile.Text = "Select the location of the license file:";
            // 
            // txtFileLocation
            // 
            this.txtFileLocation.Location = new System.Drawing.Point(3, 97);
            this.txtFileLocation.Name = "txtFileLocation";
            this.txtFileLocation.Size = new System.Drawing.Size(347, 22);
            this.txtFileLocation.TabIndex = 8;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(275, 122);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // openLicenseFileDialog
            // 
            this.openLicenseFileDialog.Filter = "(*.bin)|*.bin|All files|*.*";
            this.openLicenseFileDialog.Title = "Please Select a License File";
            // 
            // pTrialActivate
            // 
            this.pTrialActivate.Controls.Add(this.label2);
            this.pTrialActivate.Controls.Add(this.txtEmailAddress);
            this.pTrialActivate.Location = new System.Drawing.Point(168, 1);
            this.pTrialActivate.Name = "pTrialActivate";
            this.pTrialActivate.Size = new System.Drawing.Size(353, 311);
            this.pTrialActivate.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(221, 19);
            this.label2.TabIndex = 9;
            this.label2.Text = "Please enter your email address:";
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.Location = new System.Drawing.Point(3, 97);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Size = new System.Drawing.Size(334, 22);
            this.txtEmailAddress.TabIndex = 8;
            // 
            // activationThread
            // 
            this.activationThread.WorkerReportsProgress = true;
            // 
            // ActivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(524, 352);
            this.Controls.Add(this.pActivate);
            this.Controls.Add(this.pInitial);
            this.Controls.Add(this.pLicenseFileInstall);
            this.Controls.Add(this.pActivationFailure);
            this.Controls.Add(this.pActivationSuccess);
            this.Controls.Add(this.pActivating);
            this.Controls.Add(this.pTrialActivate);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.pImage);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ArtOfTest Activation Wizard";
            this.Load += new System.EventHandler(this.ActivationForm_Load);
            this.pInitial.ResumeLayout(false);
            this.pInitial.PerformLayout();
            this.pActivate.ResumeLayout(false);
            this.pActivate.PerformLayout();
            this.pButtons.ResumeLayout(false);
            this.pActivationSuccess.ResumeLayout(false);
            this.pActivationSuccess.PerformLayout();
            this.pActivating.ResumeLayout(false);
            this.pActivating.PerformLayout();
            this.pActivationFailure.ResumeLayout(false);
            this.pActivationFailure.PerformLayout();
            this.pLicenseFileInstall.ResumeLayout(false);
            this.pLicenseFileInstall.PerformLayout();
            this.pTrialActivate.ResumeLayout(false);
            this.pTrialActivate.PerformLayout();
            this.ResumeLayout(false);

        }


        //Constructor
        internal ActivationForm(int productId)
        {
            // Stored before InitializeComponent so the id is ready when the Load handler builds
            // Trial from it.
            _productId = productId;
            InitializeComponent();
        }

        #endregion


        #region Properties
        /// <summary>
        /// Called by the load handler after TrialInfo is created and before Initial.InitilizeState,
        /// which would otherwise find Initial null.
        /// </summary>
        private void InitializeStates()
        {
            _initial = new Initial(this);
            _activate = new Activate(this);
            _licenseFile = new pLicenseFile(this);
            _activating = new Activating(this);
            _trialActivate = new TrialActivate(this);
            _activationFailure = new ActivationFailure(this);
            _activationSuccess = new ActivationSuccess(this);
        }

        internal bool valid { get; set; }

        /// <summary>
        /// Its ProcessBackClick, ProcessNextClick and ProcessCancelClick run for the three buttons.
        /// </summary>
        internal WindowState CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        internal Initial Initial
        {
            get { return _initial; }
            set { _initial = value; }
        }

        internal Activate ActivateS
        {
            get { return _activate; }
            set { _activate = value; }
        }

        internal pLicenseFile LicenseFile
        {
            get { return _licenseFile; }
            set { _licenseFile = value; }
        }

        internal Activating Activating
        {
            get { return _activating; }
            set { _activating = value; }
        }

        internal TrialActivate TrialActivate
        {
            get { return _trialActivate;}
            set { _trialActivate = value;}
        }

        internal Trial TrialInfo
        {
            get { return _trialInfo;}
            set { _trialInfo = value;}
        }
        internal ActivationFailure ActivationFailure
        {
            get { return _activationFailure;}
            set { _activationFailure = value;}
        }

        internal ActivationSuccess ActivationSuccess
        {
            get { return _activationSuccess;}
            set { _activationSuccess = value;}
        }

        internal int ProductId
        {
            get { return _productId;}
            set { _productId = value; }
        }

        #endregion

        #region Events

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            // The form stays hidden while trial data and states are built, so a half-ready wizard
            // is never shown.
            Hide();

            // Captured by the splash lambda; setting it to true ends that loop and closes the
            // splash.
            bool done = false;

            // The splash runs on a pool thread and pumps its own messages until done is set below.
            // Mono's WinForms can't pump messages on a second thread beside this one (it crashes), so
            // there the wizard starts without the splash.
            if (Type.GetType("Mono.Runtime") == null)
            ThreadPool.QueueUserWorkItem(
                (x) =>
                {
                    using (Splash f = new Splash())
                    {
                        f.Show();
                        while (!done)
                        {
                            Application.DoEvents();
                        }
                        f.Close();
                    }
                });
                    
            _trialInfo=new Trial(_productId);
            InitializeStates();
            Initial.InitilizeState();
            // Set only after the Initial state is initialized, so the splash covers all the setup
            // work.
            done = true;
            // Shown, raised and activated again because it was hidden during setup and the splash
            // may hold focus.
            Show();
            BringToFront();
            Activate();
        }

        /// <summary>
        /// Clicking a blank (PromptChar is a space) or a dash moves the caret to just after the
        /// last typed character, so input never leaves gaps. With ABCDE-FG typed,
        /// LastAssignedPosition is 7 and the caret goes to 8; with nothing typed it is -1 and the
        /// caret goes to 0.
        /// </summary>
        private void txtActivationKey_MouseClick(object sender, MouseEventArgs e)
        {
            char loc = txtActivationKey.GetCharFromPosition(e.Location);

            if (loc == ' ' || loc == '-')
            {
                txtActivationKey.Select(0, 0);
                txtActivationKey.SelectionStart = txtActivationKey.MaskedTextProvider.LastAssignedPosition + 1;
            }
        }

        /// <summary>
        /// All three buttons only delegate, so their behaviour depends entirely on the step held in
        /// _currentState.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            _currentState.ProcessBackClick();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            _currentState.ProcessNextClick();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _currentState.ProcessCancelClick();
        }

        /// <summary>
        /// Opens the agreement location stored in the resources in Internet Explorer.
        /// </summary>
        void linkLabel1_LinkClicked(object sender,LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("iexplore.exe",Properties.Resources.UserAgreementPath);
        }



        #endregion


    }
}
