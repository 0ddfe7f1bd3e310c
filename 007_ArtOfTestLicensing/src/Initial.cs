using System.Windows.Forms;

namespace ArtOfTest.Licensing
{
	/// <summary>
	/// First step: the choice between the trial, online activation and a licence file, with the
	/// trial's days or status shown under the trial choice.
	/// </summary>
	internal class Initial : WindowState
	{
		internal Initial(ActivationForm form) : base(form)
		{
		}

		internal override void InitilizeState()
		{
			base.InitilizeState();
			this.ActivationForm.lblNumberOfTrialDays.Text = this.ActivationForm.TrialInfo.Message;
		}

		internal override void ProcessNextClick()
		{
			if (this.ActivationForm.radioActivate.Checked)
			{
				this.ActivationForm.ActivateS.InitilizeState();
			}
			else if (this.ActivationForm.radioInstallLicenseFile.Checked)
			{
				this.ActivationForm.LicenseFile.InitilizeState();
			}
			else if (this.ActivationForm.radioTrial.Checked)
			{
				// A running trial goes on; a new or expired one is started or extended first.
				if (this.ActivationForm.TrialInfo.State == TrialState.Existing)
				{
					this.ActivationForm.DialogResult = DialogResult.OK;
					this.ActivationForm.Close();
				}
				else
				{
					this.ActivationForm.TrialActivate.InitilizeState();
				}
			}
		}

		internal override void SetupButtons()
		{
			base.SetupButtons();
			this.ActivationForm.btnBack.Enabled = false;
		}

		internal override void BringToFront()
		{
			this.ActivationForm.pInitial.BringToFront();
		}
	}
}
