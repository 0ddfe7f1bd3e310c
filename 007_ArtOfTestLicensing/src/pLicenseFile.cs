using System;
using System.Windows.Forms;

namespace ArtOfTest.Licensing
{
	/// <summary>
	/// Licence file step: the user picks the licence file the vendor issued, and Next installs it,
	/// or shows why it can't be installed.
	/// </summary>
	internal class pLicenseFile : WindowState
	{
		internal pLicenseFile(ActivationForm form) : base(form)
		{
			this.ActivationForm.btnBrowse.Click += new EventHandler(btnBrowse_Click);
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			if (this.ActivationForm.openLicenseFileDialog.ShowDialog(this.ActivationForm) == DialogResult.OK)
				this.ActivationForm.txtFileLocation.Text = this.ActivationForm.openLicenseFileDialog.FileName;
		}

		internal override void InitilizeState()
		{
			base.InitilizeState();
			this.ActivationForm.lblError.Text = string.Empty;
		}

		internal override void ProcessBackClick()
		{
			this.ActivationForm.Initial.InitilizeState();
		}

		internal override void ProcessNextClick()
		{
			string error;
			if (License.InstallLicenseFile(this.ActivationForm.txtFileLocation.Text, this.ActivationForm.ProductId, out error))
				this.ActivationForm.ActivationSuccess.InitilizeState();
			else
				this.ActivationForm.lblError.Text = error;
		}

		internal override void BringToFront()
		{
			this.ActivationForm.pLicenseFileInstall.BringToFront();
		}
	}
}
