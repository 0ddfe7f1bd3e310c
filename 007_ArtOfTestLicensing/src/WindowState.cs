/*
 * Base class for wizard steps that each drive one ActivationForm. InitilizeState makes the step
 * the form's current state, shows its panel through BringToFront and enables the buttons through
 * SetupButtons. Back and Next do nothing unless overridden, and Cancel closes the form.
 */
namespace ArtOfTest.Licensing
{
	internal abstract class WindowState 
	{
		ActivationForm _activationForm;
		public ActivationForm ActivationForm
		{
			get { return this._activationForm;}
			set { this._activationForm = value;}
		}

		internal WindowState(ActivationForm form)
		{
			_activationForm = form;
		}

		internal virtual void InitilizeState()
		{
			_activationForm.CurrentState = this;
			_activationForm.CurrentState.BringToFront();
			SetupButtons();
		}

		internal virtual void ProcessBackClick()
		{
		}

		internal virtual void ProcessNextClick()
		{
		}

		internal virtual void ProcessCancelClick()
		{
			_activationForm.Close();
		}

		internal virtual void SetupButtons()
		{
			_activationForm.btnBack.Enabled = true;
			_activationForm.btnNext.Enabled = true;
			_activationForm.btnCancel.Enabled = true;;
		}

		internal abstract void BringToFront();

	}
}
