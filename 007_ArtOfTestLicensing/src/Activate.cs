namespace ArtOfTest.Licensing
{
	/// <summary>
	/// Online activation step: the activation key and the licence type. Next starts the activation
	/// once the key's 25 characters are all typed.
	/// </summary>
	internal class Activate : WindowState
	{
		internal Activate(ActivationForm form) : base(form)
		{
		}

		internal override void ProcessBackClick()
		{
			this.ActivationForm.Initial.InitilizeState();
		}

		internal override void ProcessNextClick()
		{
			if (!this.ActivationForm.txtActivationKey.MaskFull)
			{
				this.ActivationForm.txtActivationKey.Focus();
				return;
			}

			this.ActivationForm.Activating.InitilizeState();
		}

		internal override void BringToFront()
		{
			this.ActivationForm.pActivate.BringToFront();
		}
	}
}
