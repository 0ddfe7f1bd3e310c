namespace SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors
{
    using Windows.Documents.Utilities;
    using Windows.System;

    /// <summary>
    /// Defines a base class for command descriptors. It is used to cache the descriptors so the commands are created only once.
    /// </summary>
    public abstract class CommandDescriptors : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandDescriptors"/> class.  
        /// </summary>
        /// <param name="fixedDocumentViewer">The <see cref="FixedDocumentViewerBase"/> instance which will be run the commands.</param>
        public CommandDescriptors(FixedDocumentViewerBase fixedDocumentViewer)
        {
            // A null viewer fails here, so every derived set of descriptors can rely on
            // FixedDocumentViewer being non-null and fixed for its lifetime.
            Guard.ThrowExceptionIfNull(fixedDocumentViewer, "fixedDocumentViewer");

            this.FixedDocumentViewer = fixedDocumentViewer;
        }

        /// <summary>
        /// Gets the corresponding <see cref="FixedDocumentViewerBase"/>.
        /// </summary>
        public FixedDocumentViewerBase FixedDocumentViewer { get; }

        /// <summary>
        /// Gets the additional command descriptors.
        /// </summary>
        public virtual CommandDescriptorGroup AdditionalCommandDescriptorsGroup
        {
            get
            {
                // The base class exposes no groups; a derived class that does not override this
                // yields the shared empty group rather than null, so callers never need a null
                // check.
                return CommandDescriptorGroup.Empty;
            }
        }

        /// <summary>
        /// Gets the text section command descriptors.
        /// </summary>
        public virtual CommandDescriptorGroup TextSelectionCommandDescriptorsGroup
        {
            get
            {
                // Empty by default, so the base class offers no text selection commands until a
                // derived class supplies a group.
                return CommandDescriptorGroup.Empty;
            }
        }

        /// <summary>
        /// Gets the view command descriptors.
        /// </summary>
        public virtual CommandDescriptorGroup ViewCommandDescriptorsGroup
        {
            get
            {
                // Empty by default, so the base class offers no view commands until a derived
                // class supplies a group.
                return CommandDescriptorGroup.Empty;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="SetFixedDocumentPresenterCommand"/> command when the <see 
        /// cref="FixedDocumentPagesPresenter"/> is set as <see cref="FixedDocumentViewerBase.FixedDocumentPresenter"/>.
        /// </summary>
        public virtual CommandDescriptorBase SetFixedDocumentPagesPresenterCommandDescriptor
        {
            get
            {
                // Every descriptor getter in this class returns the shared
                // CommandDescriptor.Default, so a derived class only overrides the commands it
                // really supports.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="SetFixedDocumentPresenterCommand"/> command when the <see 
        /// cref="FixedDocumentSinglePageViewPresenter"/> is set as <see cref="FixedDocumentViewerBase.FixedDocumentPresenter"/>.
        /// </summary>
        public virtual CommandDescriptorBase SetFixedDocumentSinglePageViewPresenterCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="CompositeCommand"/> command that is the combination of the two commands: <see 
        /// cref="FitToPageCommand"/> and <see cref="SetFixedDocumentSinglePageViewPresenterCommand"/>
        /// </summary>
        public virtual CommandDescriptorBase FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor; a derived class that builds the combined
                // command from other descriptors must override those too, or it would combine the
                // default commands.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="CompositeCommand"/> command that is the combination of the two commands: <see 
        /// cref="FitToWidthCommand"/> and <see cref="SetFixedDocumentPagesPresenterCommand"/>
        /// </summary>
        public virtual CommandDescriptorBase FitToWidthFixedDocumentPagesPresenterCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor, with the same dependency on the fit and
                // presenter descriptors as the fit-to-page variant.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="RotateClockwiseCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase RotateClockwiseCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="RotateCounterClockwiseCommand"/>
        /// </summary>
        public virtual CommandDescriptorBase RotateCounterClockwiseCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="OpenPdfDocumentCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase OpenCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="SaveAsPdfDocumentCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase SaveAsCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="PageUpCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase PageUpCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="PageDownCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase PageDownCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="CopyCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase CopyCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="SelectAllCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase SelectAllCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ZoomInCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase ZoomInCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ZoomOutCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase ZoomOutCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="PrintPdfDocumentCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase PrintCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretLineDownCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretLineDownCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretLineUpCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretLineUpCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToEndOfDocumentCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToEndOfDocumentCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToLineEndCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToLineEndCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToLineStartCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToLineStartCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToNextCharacterCommand"/>.
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToNextCharacterCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToNextWordCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToNextWordCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToPreviousCharacterCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToPreviousCharacterCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToPreviousWordCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToPreviousWordCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="MoveCaretToStartOfDocumentCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase MoveCaretToStartOfDocumentCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the command that is invoked when the <see cref="VirtualKey.Down"/> is pressed on the keyboard.
        /// </summary>
        public virtual CommandDescriptorBase MoveDownCommandDescriptor
        {
            get
            {
                // The Down key has no command of its own here; a derived class picks what it runs,
                // for example by viewer mode.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the command that is invoked when the <see cref="VirtualKey.Up"/> is pressed on the keyboard.
        /// </summary>
        public virtual CommandDescriptorBase MoveUpCommandDescriptor
        {
            get
            {
                // The Up key has no command of its own here; a derived class picks what it runs.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the command that is invoked when the <see cref="VirtualKey.Left"/> is pressed on the keyboard.
        /// </summary>
        public virtual CommandDescriptorBase MoveLeftCommandDescriptor
        {
            get
            {
                // The Left key has no command of its own here; a derived class picks what it runs.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the command that is invoked when the <see cref="VirtualKey.Right"/> is pressed on the keyboard.
        /// </summary>
        public virtual CommandDescriptorBase MoveRightCommandDescriptor
        {
            get
            {
                // The Right key has no command of its own here; a derived class picks what it
                // runs.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ShowFindDialogCommand"/> .
        /// </summary>
        public virtual CommandDescriptorBase ShowFindDialogCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="FitToWidthCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase FitToWidthCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="FitToPageCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase FitToPageCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="FindCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase FindCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="FindPreviousCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase FindPreviousCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ValidateSignaturesCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase ValidateSignaturesCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ShowSignaturePropertiesDialogCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase ShowSignaturePropertiesDialogCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ShowSignSignatureDialogCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase ShowSignSignatureDialogCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="ActivateBookmarkItemCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase ActivateBookmarkItemCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="SyncCurrentBookmarkItemCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase SyncCurrentBookmarkItemCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }

        /// <summary>
        /// Gets the <see cref="CommandDescriptorBase"/> for the <see cref="SignSignatureFieldCommand"/> command.
        /// </summary>
        public virtual CommandDescriptorBase SignSignatureCommandDescriptor
        {
            get
            {
                // Returns the shared default descriptor until a derived class supplies one.
                return CommandDescriptor.Default;
            }
        }
    }
}
