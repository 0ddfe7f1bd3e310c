namespace SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors
{
    using System;

    /// <summary>
    /// The descriptor of signatures validation command.
    /// </summary>
    public class ValidateSignaturesCommandDescriptor : CommandDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateSignaturesCommandDescriptor"/> class.  
        /// </summary>       
        /// <param name="command">The underlying <see cref="ValidateSignaturesCommand"/>.</param>       
        /// <param name="isEnabled">Determines whether the command is enabled or not.</param>
        public ValidateSignaturesCommandDescriptor(ValidateSignaturesCommand command, bool isEnabled = true)
                    : base(command, isEnabled)
        {
            // Keeps IsEnabled following the command's own CanExecute, for example as a document
            // with or without signatures is loaded, instead of the fixed value given at
            // construction.
            command.CanExecuteChanged += this.Command_CanExecuteChanged;
        }

        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            // Passes null because the command's enabled state does not depend on a parameter here.
            this.IsEnabled = Command.CanExecute(null);
        }
    }
}
