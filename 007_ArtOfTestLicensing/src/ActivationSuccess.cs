using System.Windows.Forms;

namespace ArtOfTest.Licensing
{
	/// <summary>
	/// Last step after a licence is in place: only Finish is left, and it closes the wizard with OK.
	/// </summary>
	internal class ActivationSuccess : WindowState
	{
		internal ActivationSuccess(ActivationForm form) : base(form)
		{
		}

		internal override void ProcessCancelClick()
		{
			this.ActivationForm.DialogResult = DialogResult.OK;
			base.ProcessCancelClick();
		}

		internal override void SetupButtons()
		{
			this.ActivationForm.btnNext.Enabled = false;
			this.ActivationForm.btnBack.Enabled = false;
			this.ActivationForm.btnCancel.Enabled = true;
			this.ActivationForm.btnCancel.Text = "Finish";
		}

		internal override void BringToFront()
		{
			this.ActivationForm.pActivationSuccess.BringToFront();
		}
	}
}
