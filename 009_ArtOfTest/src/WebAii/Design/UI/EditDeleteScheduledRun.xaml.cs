using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;

namespace ArtOfTest.WebAii.Design.UI
{
    using System.Windows.Forms;

    /// <summary>
    /// A dialog that asks the user to choose one of following options:
    /// - Edit this run
    /// - Delete this run
    /// </summary>
    public partial class EditDeleteScheduledRun : ModalDialogContentBase
    {
        /// <summary>
        /// This stays at the default value until a radio button's Checked event fires. Nothing
        /// resets it when a button is unchecked.
        /// </summary>
        private RecurringRunUpdateOption _option;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditDeleteScheduledRun"/> class. 
        /// </summary>
        public EditDeleteScheduledRun()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the user selected option.
        /// </summary>
        internal RecurringRunUpdateOption Choice
        {
            get
            {
                return _option;
            }
        }

        /// <summary>
        /// Occurs when the window is about to close. Use this to cancel the close operation
        /// based on your own logic. Make sure you return true when you cancel the closing.
        /// </summary>
        /// <returns>
        /// Return true to cancel the close operation and keep the dialog open, return false to proceed.
        /// </returns>
        /// <param name="prompt">Indicates the button the user clicked to close the window</param>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            // Confirming with OK while _option still holds the enum's default value shows an error
            // and returns true, which keeps the dialog open. Cancel and other results always close
            // it. This relies on no radio button assigning the default value.
            if (prompt == DialogResult.OK && _option == default(RecurringRunUpdateOption))
            {
                Telerik.TestStudio.BaseUI.UI.MessageBoxes.ShowErrorDialog("Please select an option to proceed.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the window title.
        /// </summary>
        public override string Title
        {
            get
            {
                return "Update recurring scheduled run";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this control is shown in a dialog 
        /// which can be resized. True to allow resizing, false by default.
        /// </summary>
        public override bool CanResize
        {
            get
            {
                return false;
            }
        }

        private void rbEdit_Checked(object sender, RoutedEventArgs e)
        {
            _option = RecurringRunUpdateOption.Edit;
        }

        /// <summary>
        /// The XAML declares no control that wires up this handler, so DeleteOccurrence is never
        /// selected from this dialog.
        /// </summary>
        private void rbDeleteOccurrence_Checked(object sender, RoutedEventArgs e)
        {
            _option = RecurringRunUpdateOption.DeleteOccurrence;
        }

        private void rbDeleteRun_Checked(object sender, RoutedEventArgs e)
        {
            // Both radio buttons share the GroupName "RecurringRunOption", so checking one
            // unchecks the other. The last Checked event therefore decides Choice.
            _option = RecurringRunUpdateOption.Delete;
        }
    }
}
