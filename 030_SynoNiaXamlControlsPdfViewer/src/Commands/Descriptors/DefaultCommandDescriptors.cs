/*
 * Builds one descriptor for each viewer command and keeps them for the life of this object, so
 * each command object is created once per viewer and handed out through overridden properties
 * instead of the base class defaults. The constructor subscribes to the viewer's mode, presenter
 * and scale mode events, creates the plain descriptors, then builds the composite, arrow key and
 * group objects from them. Later, the event handlers recompute IsEnabled on the text selection
 * group and on the two fit-plus-presenter descriptors from the viewer's current state.
 * Construction order matters, because later steps read earlier results back through the
 * properties.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="CommandDescriptors"/> for the <see cref="FixedDocumentViewerBase"/> control.
    /// </summary>
    public class DefaultCommandDescriptors : CommandDescriptors
    {
        /// <summary>
        /// Each descriptor field is assigned exactly once in the constructor and is readonly
        /// afterwards, so its getter returns the same instance every time it is read.
        /// </summary>
        private readonly CommandDescriptorBase openCommandDescriptor;
        private readonly CommandDescriptorBase saveAsCommandDescriptor;
        private readonly CommandDescriptorBase pageUpCommandDescriptor;
        private readonly CommandDescriptorBase pageDownCommandDescriptor;
        private readonly CommandDescriptorBase zoomInCommandDescriptor;
        private readonly CommandDescriptorBase zoomOutCommandDescriptor;
        private readonly CommandDescriptorBase printCommandDescriptor;
        private readonly CommandDescriptorBase copyCommandDescriptor;
        private readonly CommandDescriptorBase selectAllCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretLineDownCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretLineUpCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToStartOfDocumentCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToEndOfDocumentCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToLineStartCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToLineEndCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToNextWordCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToPreviousWordCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToNextCharacterCommandDescriptor;
        private readonly CommandDescriptorBase moveCaretToPreviousCharacterCommandDescriptor;
        /// <summary>
        /// The four arrow key fields hold descriptors whose command depends on the viewer mode;
        /// they are built from their own command instances, not from the caret descriptors above.
        /// </summary>
        private readonly CommandDescriptorBase moveDownCommandDescriptor;
        private readonly CommandDescriptorBase moveUpCommandDescriptor;
        private readonly CommandDescriptorBase moveLeftCommnadDescriptor;
        private readonly CommandDescriptorBase moveRightCommandDescriptor;
        private readonly CommandDescriptorBase showFindDialogCommandDescripor;
        private readonly CommandDescriptorBase fitToWidthCommandDescriptor;
        private readonly CommandDescriptorBase fitToPageCommandDescriptor;
        private readonly CommandDescriptorBase findCommandDescriptor;
        private readonly CommandDescriptorBase findPreviousCommandDescriptor;
        private readonly CommandDescriptorBase rotateClockwiseCommandDescriptor;
        private readonly CommandDescriptorBase rotateCounterClockwiseCommandDescriptor;
        /// <summary>
        /// These two fields each wrap a SetFixedDocumentPresenterCommand bound to the presenter
        /// that GetRegisteredPresenter returns for a fixed name when the constructor runs.
        /// </summary>
        private readonly CommandDescriptorBase setFixedDocumentPagesPresenterCommandDescriptor;
        private readonly CommandDescriptorBase setFixedDocumentSinglePageViewPresenterCommandDescriptor;
        /// <summary>
        /// These two composite descriptors pair a fit command with a presenter switch; their
        /// IsEnabled is recomputed by UpdateFitFixedDocumentPresenterCommandDescriptors whenever
        /// the presenter or scale mode changes.
        /// </summary>
        private readonly CommandDescriptorBase fitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor;
        private readonly CommandDescriptorBase fitToWidthFixedDocumentPagesPresenterCommandDescriptor;
        private readonly CommandDescriptorBase activateBookmarkItemCommandDescriptor;
        private readonly CommandDescriptorBase syncCurrentBookmarkItemCommandDescriptor;
        private readonly CommandDescriptorBase validateSignaturesCommandDescriptor;
        private readonly CommandDescriptorBase showSignaturePropertiesDialogCommandDescriptor;
        private readonly CommandDescriptorBase showSignSignatureDialogCommandDescriptor;
        private readonly CommandDescriptorBase signSignatureCommandDescriptor;
        /// <summary>
        /// The groups bundle descriptors that already exist rather than copies of them; only the
        /// text selection group has its IsEnabled changed by this class, and that depends on the
        /// viewer's mode.
        /// </summary>
        private readonly CommandDescriptorGroup textSelectionCommandDescriptorsGroup;
        private readonly CommandDescriptorGroup viewCommandDescriptorsGroup;
        private readonly CommandDescriptorGroup additionalCommandDescriptorsGroup;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultCommandDescriptors"/> class with the default <see cref="FixedDocumentViewerBase"/>.
        /// </summary>
        /// <param name="fixedDocumentViewer">The default <see cref="FixedDocumentViewerBase"/> for the descriptors.</param>
        public DefaultCommandDescriptors(FixedDocumentViewerBase fixedDocumentViewer)
            : base(fixedDocumentViewer)
        {
            // The handlers are attached before any descriptor exists; each one only reads the
            // viewer and fields through the properties, and the subscriptions give the viewer a
            // reference to this object.
            this.FixedDocumentViewer.ModeChanged += this.FixedDocumentViewer_ModeChanged;
            this.FixedDocumentViewer.FixedDocumentPresenterChanged += this.FixedDocumentViewer_FixedDocumentPresenterChanged;
            this.FixedDocumentViewer.ScaleModeChanged += this.FixedDocumentViewer_ScaleModeChanged;

            // Each plain descriptor wraps a new command bound to this viewer; the
            // CommandDescriptor constructor gets only the command, so its initial enabled state is
            // whatever that class uses by default.
            this.openCommandDescriptor = new CommandDescriptor(new OpenPdfDocumentCommand(this.FixedDocumentViewer));
            this.saveAsCommandDescriptor = new CommandDescriptor(new SaveAsPdfDocumentCommand(this.FixedDocumentViewer));
            this.pageUpCommandDescriptor = new CommandDescriptor(new PageUpCommand(this.FixedDocumentViewer));
            this.pageDownCommandDescriptor = new CommandDescriptor(new PageDownCommand(this.FixedDocumentViewer));
            this.zoomInCommandDescriptor = new CommandDescriptor(new ZoomInCommand(this.FixedDocumentViewer));
            this.zoomOutCommandDescriptor = new CommandDescriptor(new ZoomOutCommand(this.FixedDocumentViewer));
            this.printCommandDescriptor = new CommandDescriptor(new PrintPdfDocumentCommand(this.FixedDocumentViewer));
            this.copyCommandDescriptor = new CommandDescriptor(new CopyCommand(this.FixedDocumentViewer));
            this.selectAllCommandDescriptor = new CommandDescriptor(new SelectAllCommand(this.FixedDocumentViewer));
            this.moveCaretLineDownCommandDescriptor = new CommandDescriptor(new MoveCaretLineDownCommand(this.FixedDocumentViewer));
            this.moveCaretLineUpCommandDescriptor = new CommandDescriptor(new MoveCaretLineUpCommand(this.FixedDocumentViewer));
            this.moveCaretToStartOfDocumentCommandDescriptor = new CommandDescriptor(new MoveCaretToStartOfDocumentCommand(this.FixedDocumentViewer));
            this.moveCaretToEndOfDocumentCommandDescriptor = new CommandDescriptor(new MoveCaretToEndOfDocumentCommand(this.FixedDocumentViewer));
            this.moveCaretToLineStartCommandDescriptor = new CommandDescriptor(new MoveCaretToLineStartCommand(this.FixedDocumentViewer));
            this.moveCaretToLineEndCommandDescriptor = new CommandDescriptor(new MoveCaretToLineEndCommand(this.FixedDocumentViewer));
            this.moveCaretToNextWordCommandDescriptor = new CommandDescriptor(new MoveCaretToNextWordCommand(this.FixedDocumentViewer));
            this.moveCaretToPreviousWordCommandDescriptor = new CommandDescriptor(new MoveCaretToPreviousWordCommand(this.FixedDocumentViewer));
            this.moveCaretToNextCharacterCommandDescriptor = new CommandDescriptor(new MoveCaretToNextCharacterCommand(this.FixedDocumentViewer));
            this.moveCaretToPreviousCharacterCommandDescriptor = new CommandDescriptor(new MoveCaretToPreviousCharacterCommand(this.FixedDocumentViewer));
            this.showFindDialogCommandDescripor = new CommandDescriptor(new ShowFindDialogCommand(this.FixedDocumentViewer));
            this.fitToWidthCommandDescriptor = new CommandDescriptor(new FitToWidthCommand(this.FixedDocumentViewer));
            // Fit to width and fit to page must be assigned before the composite descriptors
            // below, which read their Command through the overridden properties; before assignment
            // those properties return null, and reading Command would throw a
            // NullReferenceException.
            this.fitToPageCommandDescriptor = new CommandDescriptor(new FitToPageCommand(this.FixedDocumentViewer));
            this.findCommandDescriptor = new CommandDescriptor(new FindCommand(this.FixedDocumentViewer));
            this.findPreviousCommandDescriptor = new CommandDescriptor(new FindPreviousCommand(this.FixedDocumentViewer));
            this.rotateClockwiseCommandDescriptor = new CommandDescriptor(new RotateClockwiseCommand(this.FixedDocumentViewer));
            this.rotateCounterClockwiseCommandDescriptor = new CommandDescriptor(new RotateCounterClockwiseCommand(this.FixedDocumentViewer));
            // The presenter is looked up by its registered name once here; the enablement update
            // below looks it up again each time it runs.
            this.setFixedDocumentPagesPresenterCommandDescriptor = new CommandDescriptor(
                new SetFixedDocumentPresenterCommand(this.FixedDocumentViewer, this.FixedDocumentViewer.GetRegisteredPresenter("FixedDocumentPagesPresenter")));
            this.setFixedDocumentSinglePageViewPresenterCommandDescriptor = new CommandDescriptor(
                new SetFixedDocumentPresenterCommand(this.FixedDocumentViewer, this.FixedDocumentViewer.GetRegisteredPresenter("FixedDocumentSinglePageViewPresenter")));
            // Reads Command through the properties, which already return the descriptors assigned
            // above, so the composite reuses those exact command instances instead of creating new
            // ones; the two set-presenter descriptors must therefore be assigned first as well.
            this.fitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor = new CommandDescriptor(
                new CompositeCommand(this.FixedDocumentViewer, this.FitToPageCommandDescriptor.Command, this.SetFixedDocumentSinglePageViewPresenterCommandDescriptor.Command));
            // Same pattern for the width case: the existing fit to width command is combined with
            // the existing command that switches to the pages presenter.
            this.fitToWidthFixedDocumentPagesPresenterCommandDescriptor = new CommandDescriptor(
                new CompositeCommand(this.FixedDocumentViewer, this.FitToWidthCommandDescriptor.Command, this.SetFixedDocumentPagesPresenterCommandDescriptor.Command));
            this.activateBookmarkItemCommandDescriptor = new CommandDescriptor(new ActivateBookmarkItemCommand(this.FixedDocumentViewer));
            this.syncCurrentBookmarkItemCommandDescriptor = new CommandDescriptor(new SyncCurrentBookmarkItemCommand(this.FixedDocumentViewer));
            // Uses ValidateSignaturesCommandDescriptor, which subscribes to the command's
            // CanExecuteChanged and copies CanExecute(null) into IsEnabled, so this descriptor's
            // enabled state follows the command rather than staying fixed.
            this.validateSignaturesCommandDescriptor = new ValidateSignaturesCommandDescriptor(new ValidateSignaturesCommand(this.FixedDocumentViewer));
            this.showSignaturePropertiesDialogCommandDescriptor = new CommandDescriptor(new ShowSignaturePropertiesDialogCommand(this.FixedDocumentViewer));
            this.showSignSignatureDialogCommandDescriptor = new CommandDescriptor(new ShowSignSignatureDialogCommand(this.FixedDocumentViewer));
            this.signSignatureCommandDescriptor = new CommandDescriptor(new SignSignatureFieldCommand(this.FixedDocumentViewer));

            // Each arrow key descriptor pairs a TextSelection entry with a caret command and a Pan
            // entry with a scroll command; for example, with Mode set to Pan, Down pairs with
            // ScrollDownCommand, and in TextSelection it pairs with MoveCaretLineDownCommand.
            // These caret commands are new instances, separate from those held by the caret
            // descriptors above.
            this.moveDownCommandDescriptor = new ArrowKeyCommandDescriptor(this.FixedDocumentViewer, new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.TextSelection, new MoveCaretLineDownCommand(this.FixedDocumentViewer)), new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.Pan, new ScrollDownCommand(this.FixedDocumentViewer)));
            this.moveUpCommandDescriptor = new ArrowKeyCommandDescriptor(this.FixedDocumentViewer, new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.TextSelection, new MoveCaretLineUpCommand(this.FixedDocumentViewer)), new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.Pan, new ScrollUpCommand(this.FixedDocumentViewer)));
            // Right pairs with moving to the next character in TextSelection and with scrolling
            // right in Pan.
            this.moveRightCommandDescriptor = new ArrowKeyCommandDescriptor(this.FixedDocumentViewer, new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.TextSelection, new MoveCaretToNextCharacterCommand(this.FixedDocumentViewer)), new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.Pan, new ScrollRightCommand(this.FixedDocumentViewer)));
            // Left mirrors Right: previous character in TextSelection, scrolling left in Pan; a
            // mode not listed in these pairs receives no command from these arguments.
            this.moveLeftCommnadDescriptor = new ArrowKeyCommandDescriptor(this.FixedDocumentViewer, new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.TextSelection, new MoveCaretToPreviousCharacterCommand(this.FixedDocumentViewer)), new KeyValuePair<FixedDocumentViewerMode, FixedDocumentViewerCommandBase>(FixedDocumentViewerMode.Pan, new ScrollLeftCommand(this.FixedDocumentViewer)));

            // Built through the Copy and SelectAll properties, which return the fields assigned
            // earlier; the group must exist before the first enablement update, which reaches it
            // through TextSelectionCommandDescriptorsGroup.
            this.textSelectionCommandDescriptorsGroup = new CommandDescriptorGroup(
                this.CopyCommandDescriptor,
                this.SelectAllCommandDescriptor);
            // Uses the zoom fields directly; these are the same instances the
            // ZoomInCommandDescriptor and ZoomOutCommandDescriptor properties return.
            this.viewCommandDescriptorsGroup = new CommandDescriptorGroup(
                this.zoomInCommandDescriptor,
                this.zoomOutCommandDescriptor);
            // The additional group holds only the print descriptor.
            this.additionalCommandDescriptorsGroup = new CommandDescriptorGroup(this.printCommandDescriptor);

            // Sets the text selection group's first IsEnabled value from the viewer's current
            // Mode, because the ModeChanged handler has not run yet.
            this.UpdateTextSelectionCommandDescriptorGroup();
        }

        /// <summary>
        /// Each override returns its constructed field; a property with no override here keeps the
        /// base result, CommandDescriptor.Default or CommandDescriptorGroup.Empty. The constructor
        /// reads several of these overrides, so they must keep returning the fields rather than new
        /// objects.
        /// </summary>
        public override CommandDescriptorBase FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor
        {
            get
            {
                return this.fitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor;
            }
        }

        public override CommandDescriptorBase FitToWidthFixedDocumentPagesPresenterCommandDescriptor
        {
            get
            {
                return this.fitToWidthFixedDocumentPagesPresenterCommandDescriptor;
            }
        }

        public override CommandDescriptorBase SetFixedDocumentPagesPresenterCommandDescriptor
        {
            get
            {
                return this.setFixedDocumentPagesPresenterCommandDescriptor;
            }
        }

        public override CommandDescriptorBase SetFixedDocumentSinglePageViewPresenterCommandDescriptor
        {
            get
            {
                return this.setFixedDocumentSinglePageViewPresenterCommandDescriptor;
            }
        }

        public override CommandDescriptorBase RotateCounterClockwiseCommandDescriptor
        {
            get
            {
                return this.rotateCounterClockwiseCommandDescriptor;
            }
        }

        public override CommandDescriptorBase RotateClockwiseCommandDescriptor
        {
            get
            {
                return this.rotateClockwiseCommandDescriptor;
            }
        }

        /// <summary>
        /// Find and find previous each wrap their own command instance, separate from the one
        /// behind the show find dialog descriptor.
        /// </summary>
        public override CommandDescriptorBase FindCommandDescriptor
        {
            get
            {
                return this.findCommandDescriptor;
            }
        }

        public override CommandDescriptorBase FindPreviousCommandDescriptor
        {
            get
            {
                return this.findPreviousCommandDescriptor;
            }
        }

        /// <summary>
        /// The caret properties each return a descriptor with a single fixed caret command,
        /// whatever the current mode.
        /// </summary>
        public override CommandDescriptorBase MoveCaretToPreviousCharacterCommandDescriptor
        {
            get
            {
                return this.moveCaretToPreviousCharacterCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToNextCharacterCommandDescriptor
        {
            get
            {
                return this.moveCaretToNextCharacterCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToPreviousWordCommandDescriptor
        {
            get
            {
                return this.moveCaretToPreviousWordCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToNextWordCommandDescriptor
        {
            get
            {
                return this.moveCaretToNextWordCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToLineEndCommandDescriptor
        {
            get
            {
                return this.moveCaretToLineEndCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToLineStartCommandDescriptor
        {
            get
            {
                return this.moveCaretToLineStartCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToEndOfDocumentCommandDescriptor
        {
            get
            {
                return this.moveCaretToEndOfDocumentCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretToStartOfDocumentCommandDescriptor
        {
            get
            {
                return this.moveCaretToStartOfDocumentCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretLineUpCommandDescriptor
        {
            get
            {
                return this.moveCaretLineUpCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveCaretLineDownCommandDescriptor
        {
            get
            {
                return this.moveCaretLineDownCommandDescriptor;
            }
        }

        /// <summary>
        /// The group getters return the same group instances that the handlers update, so a caller
        /// holding a group sees later IsEnabled changes on it.
        /// </summary>
        public override CommandDescriptorGroup AdditionalCommandDescriptorsGroup
        {
            get
            {
                return this.additionalCommandDescriptorsGroup;
            }
        }

        public override CommandDescriptorGroup ViewCommandDescriptorsGroup
        {
            get
            {
                return this.viewCommandDescriptorsGroup;
            }
        }

        public override CommandDescriptorGroup TextSelectionCommandDescriptorsGroup
        {
            get
            {
                return this.textSelectionCommandDescriptorsGroup;
            }
        }

        public override CommandDescriptorBase SelectAllCommandDescriptor
        {
            get
            {
                return this.selectAllCommandDescriptor;
            }
        }

        public override CommandDescriptorBase CopyCommandDescriptor
        {
            get
            {
                return this.copyCommandDescriptor;
            }
        }

        public override CommandDescriptorBase PrintCommandDescriptor
        {
            get
            {
                return this.printCommandDescriptor;
            }
        }

        public override CommandDescriptorBase ZoomInCommandDescriptor
        {
            get
            {
                return this.zoomInCommandDescriptor;
            }
        }

        public override CommandDescriptorBase ZoomOutCommandDescriptor
        {
            get
            {
                return this.zoomOutCommandDescriptor;
            }
        }

        public override CommandDescriptorBase OpenCommandDescriptor
        {
            get
            {
                return this.openCommandDescriptor;
            }
        }

        public override CommandDescriptorBase SaveAsCommandDescriptor
        {
            get
            {
                return this.saveAsCommandDescriptor;
            }
        }

        public override CommandDescriptorBase PageDownCommandDescriptor
        {
            get
            {
                return this.pageDownCommandDescriptor;
            }
        }

        public override CommandDescriptorBase PageUpCommandDescriptor
        {
            get
            {
                return this.pageUpCommandDescriptor;
            }
        }

        /// <summary>
        /// The arrow key properties return mode-dependent descriptors, unlike the MoveCaret
        /// properties, which always wrap one caret command.
        /// </summary>
        public override CommandDescriptorBase MoveDownCommandDescriptor
        {
            get
            {
                return this.moveDownCommandDescriptor;
            }
        }

        public override CommandDescriptorBase MoveUpCommandDescriptor
        {
            get
            {
                return this.moveUpCommandDescriptor;
            }
        }

        /// <summary>
        /// Returns the left arrow descriptor stored in moveLeftCommnadDescriptor.
        /// </summary>
        public override CommandDescriptorBase MoveLeftCommandDescriptor
        {
            get
            {
                return this.moveLeftCommnadDescriptor;
            }
        }

        public override CommandDescriptorBase MoveRightCommandDescriptor
        {
            get
            {
                return this.moveRightCommandDescriptor;
            }
        }

        public override CommandDescriptorBase ShowFindDialogCommandDescriptor
        {
            get
            {
                return this.showFindDialogCommandDescripor;
            }
        }

        public override CommandDescriptorBase FitToWidthCommandDescriptor
        {
            get
            {
                return this.fitToWidthCommandDescriptor;
            }
        }

        public override CommandDescriptorBase FitToPageCommandDescriptor
        {
            get
            {
                return this.fitToPageCommandDescriptor;
            }
        }

        public override CommandDescriptorBase ActivateBookmarkItemCommandDescriptor
        {
            get
            {
                return this.activateBookmarkItemCommandDescriptor;
            }
        }

        public override CommandDescriptorBase SyncCurrentBookmarkItemCommandDescriptor
        {
            get
            {
                return this.syncCurrentBookmarkItemCommandDescriptor;
            }
        }

        /// <summary>
        /// The property type is CommandDescriptorBase, but the object behind it is the
        /// ValidateSignaturesCommandDescriptor created in the constructor, whose IsEnabled follows
        /// the command's CanExecute.
        /// </summary>
        public override CommandDescriptorBase ValidateSignaturesCommandDescriptor
        {
            get
            {
                return this.validateSignaturesCommandDescriptor;
            }
        }

        public override CommandDescriptorBase ShowSignaturePropertiesDialogCommandDescriptor
        {
            get
            {
                return this.showSignaturePropertiesDialogCommandDescriptor;
            }
        }

        public override CommandDescriptorBase ShowSignSignatureDialogCommandDescriptor
        {
            get
            {
                return this.showSignSignatureDialogCommandDescriptor;
            }
        }

        public override CommandDescriptorBase SignSignatureCommandDescriptor
        {
            get
            {
                return this.signSignatureCommandDescriptor;
            }
        }

        /// <summary>
        /// Enables the text selection group only while Mode is TextSelection; for example,
        /// switching to Pan sets it to false and switching back sets it to true. It goes through
        /// the property, so it changes the same group object handed out to callers.
        /// </summary>
        private void UpdateTextSelectionCommandDescriptorGroup()
        {
            this.TextSelectionCommandDescriptorsGroup.IsEnabled = this.FixedDocumentViewer.Mode == FixedDocumentViewerMode.TextSelection;
        }

        /// <summary>
        /// Enables each fit-plus-presenter descriptor only when both parts already hold: the
        /// current presenter equals the registered one and the scale mode matches. For example, the
        /// pages presenter with FitToWidth gives true for the width descriptor and false for the
        /// page descriptor; switching to the single page presenter while still at FitToWidth makes
        /// both false.
        /// </summary>
        private void UpdateFitFixedDocumentPresenterCommandDescriptors()
        {
            // GetRegisteredPresenter is called on every update, so the comparison, made with ==,
            // uses whatever presenter is registered under the name at that moment.
            this.FitToWidthFixedDocumentPagesPresenterCommandDescriptor.IsEnabled = this.FixedDocumentViewer.FixedDocumentPresenter == this.FixedDocumentViewer.GetRegisteredPresenter("FixedDocumentPagesPresenter") && this.FixedDocumentViewer.ScaleMode == ScaleMode.FitToWidth;
            this.FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor.IsEnabled = this.FixedDocumentViewer.FixedDocumentPresenter == this.FixedDocumentViewer.GetRegisteredPresenter("FixedDocumentSinglePageViewPresenter") && this.FixedDocumentViewer.ScaleMode == ScaleMode.FitToPage;
        }

        /// <summary>
        /// Handles the <see cref="FixedDocumentViewerBase.ModeChanged"/> event.
        /// </summary>
        private void FixedDocumentViewer_ModeChanged(object sender, EventArgs e)
        {
            // Mode affects only the text selection group, so this handler ignores sender and e and
            // recomputes that one flag.
            this.UpdateTextSelectionCommandDescriptorGroup();
        }

        /// <summary>
        /// Handles the FixedDocumentViewerBase.FixedDocumentPresenterChanged event.
        /// </summary>      
        private void FixedDocumentViewer_FixedDocumentPresenterChanged(object sender, EventArgs e)
        {
            // A presenter change can turn either composite descriptor on or off, so both flags are
            // recomputed together.
            this.UpdateFitFixedDocumentPresenterCommandDescriptors();
        }

        /// <summary>
        /// Handles the FixedDocumentViewerBase.ScaleModeChanged event.
        /// </summary>
        private void FixedDocumentViewer_ScaleModeChanged(object sender, System.EventArgs e)
        {
            // Scale mode feeds the same two flags as the presenter, so this handler runs the same
            // update and ignores its arguments.
            this.UpdateFitFixedDocumentPresenterCommandDescriptors();
        }
    }
}
