/*
 * Adds a RadWizard reference to DelegateCommandWrapper. Its four constructors take an action or an
 * ICommand, with or without a delay, pass those to the base, and store the wizard.
 */
using System;
using System.Windows.Input;

namespace Telerik.Windows.Controls.Wizard
{
    public class WizardDelegateCommandWrapper : DelegateCommandWrapper
    {
        private RadWizard wizard;

        public WizardDelegateCommandWrapper(Action action, RadWizard wizard) : 
            base(action)
        {
            this.wizard = wizard;
        }

        public WizardDelegateCommandWrapper(ICommand command, RadWizard wizard) :
            base(command)
        {
            this.wizard = wizard;
        }
        
         /// <summary>
         /// Used with a delay of 100 for the focus step that follows a keyboard command.
         /// </summary>
         public WizardDelegateCommandWrapper(Action action, int delay, RadWizard wizard) :
            base(action, delay)
        {
            this.wizard = wizard;
        }

        public WizardDelegateCommandWrapper(ICommand command, int delay, RadWizard wizard) :
            base(command, delay)
        {
            this.wizard = wizard;
        }
    }
}
