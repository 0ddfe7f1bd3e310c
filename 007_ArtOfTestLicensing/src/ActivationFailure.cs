/*
 * Drives the wizard step shown after online activation fails. Back returns to the activate step.
 * Next builds an offline activation request from the system drive's serial, the entered activation
 * key and the product id. It then shows that request with a copy link and turns Cancel into
 * Finish.
 */
using System;
using System.Windows.Forms;

namespace ArtOfTest.Licensing
{
	internal class ActivationFailure : WindowState
	{
		internal ActivationFailure(ActivationForm form) : base(form)
		{
			this.ActivationForm.linkCopy.Click +=new EventHandler(linkCopy_Click);
		}

		private void linkCopy_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(this.ActivationForm.txtManualActivationKey.Text, TextDataFormat.Text);
		}

		internal override void ProcessBackClick()
		{
			// Only switches the current state and panel. It does not call InitilizeState on the
			// activate step, so that step's button setup is not rerun here.
			this.ActivationForm.CurrentState = this.ActivationForm.ActivateS;
			this.ActivationForm.pActivate.BringToFront();
      
		}

		internal override void ProcessNextClick()
		{
			// Locks the wizard on this step: Next and Back are disabled, leaving Cancel,
			// relabelled Finish, as the only exit.
			this.ActivationForm.txtManualActivationKey.Visible = true;
            this.ActivationForm.linkCopy.Visible = true;
			this.ActivationForm.btnNext.Enabled = false;
			this.ActivationForm.btnCancel.Text = "Finish";
			this.ActivationForm.btnBack.Enabled= false;
			this.ActivationForm.btnCancel.Enabled=true;
			this.ActivationForm.txtManualActivationKey.Text = GetManualActivationKey();
		}

		private string GetManualActivationKey()
		{
			// The serial is read for the system drive letter, e.g. "C" from "C:\Windows\system32"
			// ("/" on Mono on Unix, which has no system directory).
			string k = License.GenerateOfflineActivationRequest(License.GetSerial((Environment.SystemDirectory + System.IO.Path.DirectorySeparatorChar)[0].ToString()),this.ActivationForm.txtActivationKey.Text, this.ActivationForm.ProductId);
			return k;
		}

		internal override void InitilizeState()
		{
			base.InitilizeState ();

            // Hides the request box and copy link and clears its text, so each entry starts from
            // the pre-Next layout.
            this.ActivationForm.txtManualActivationKey.Visible = false;
            this.ActivationForm.linkCopy.Visible = false;
			this.ActivationForm.txtManualActivationKey.Text = string.Empty;
		}

		internal override void SetupButtons()
		{
			this.ActivationForm.btnNext.Enabled = true;
			this.ActivationForm.btnBack.Enabled = true;
			this.ActivationForm.btnCancel.Enabled = true;
		}

		internal override void BringToFront()
		{
			this.ActivationForm.pActivationFailure.BringToFront ();
		}
	}
}
