using SynoNia.Xaml.Controls.PdfViewer.Dialogs.Commands;
using Telerik.Windows.Documents.Fixed.Search;
using System.Windows.Input;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels
{
    /// <summary>
    /// Represents view model for <see cref="IFindDialog"/>.
    /// </summary>
    public sealed class FindDialogViewModel : DialogViewModelBase<FindDialogContext>
    {
        /// <summary>
        /// One options instance is shared by both commands, so a change made through
        /// TextSearchOptions affects both find next and find previous.
        /// </summary>
        readonly TextSearchOptions textSearchOptions;

        readonly ICommand findNextCommand;
        readonly ICommand findPreviousCommand;


        /// <summary>
        /// Search starts with all three options off; the same viewer and options object are handed
        /// to both commands, so they must be built after the options exist.
        /// </summary>
        internal FindDialogViewModel(FindDialogContext findDialogContext)
            : base(findDialogContext)
        {
            this.textSearchOptions = new TextSearchOptions(false, false, false);
            this.findNextCommand = new FindNextCommand(this.Context.FixedDocumentViewer, this.TextSearchOptions);
            this.findPreviousCommand = new FindPreviousCommand(this.Context.FixedDocumentViewer, this.TextSearchOptions);
        }

        /// <summary>
        /// Gets the find next command.
        /// </summary>
        public ICommand FindNextCommand
        {
            get { return this.findNextCommand; }
        }

        /// <summary>
        /// Gets the find previous command.
        /// </summary>
        public ICommand FindPreviousCommand
        {
            get { return this.findPreviousCommand; }
        }

        /// <summary>
        /// Gets the text search options.
        /// </summary>
        public TextSearchOptions TextSearchOptions
        {
            get { return this.textSearchOptions; }
        }
    }
}
