namespace ArtOfTest.Licensing
{
	/// <summary>
	/// Trial step: the e-mail address the trial service registers the trial (or its extension)
	/// under. Either way the wizard returns to the first step, which shows the trial's days or the
	/// service's answer.
	/// </summary>
	internal class TrialActivate : WindowState
	{
		internal TrialActivate(ActivationForm form) : base(form)
		{
		}

		internal override void ProcessBackClick()
		{
			this.ActivationForm.Initial.InitilizeState();
		}

		internal override void ProcessNextClick()
		{
			string email = this.ActivationForm.txtEmailAddress.Text.Trim();
			if (email.Length == 0)
			{
				this.ActivationForm.txtEmailAddress.Focus();
				return;
			}

			this.ActivationForm.TrialInfo.Start(email);
			this.ActivationForm.Initial.InitilizeState();
		}

		internal override void BringToFront()
		{
			this.ActivationForm.pTrialActivate.BringToFront();
		}
	}
}
