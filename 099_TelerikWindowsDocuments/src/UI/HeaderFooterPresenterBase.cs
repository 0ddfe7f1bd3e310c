/*
 * Abstract templated control that shows a section's header or footer body in a nested
 * RadRichTextBox laid over a page, with subclasses supplying the body, its margins and the
 * write-back. It tracks one SectionLayoutBox and its Section, and clears the isBodyValid flag when
 * the section's headers and footers or the root document's presentation change. The next
 * UpdateBody then loads a fresh body, measured and prepared for that box. User edits in edit mode
 * go back to the owner through UpdateSource, while suspendSourceUpdateCounter keeps programmatic
 * document swaps from being echoed as edits. Most work waits until OnApplyTemplate has run,
 * because template parts are needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI
{
    using RichTextBoxCommands = Telerik.Windows.Documents.RichTextBoxCommands.RichTextBoxCommands;

	/// <summary>
	/// Represents the base class for a Header and Footer presenters.
	/// </summary>
    [TemplatePart(Name = BodyRichTextBoxName, Type = typeof(RadRichTextBox))]
    [TemplatePart(Name = FadingRectangleName, Type = typeof(Rectangle))]
    public abstract class HeaderFooterPresenterBase : Control
    {
        #region Public Properties

        /// <summary>
        /// Gets the type of the document editor (RadRichTextBox in particular).
        /// </summary>
        public abstract DocumentEditorType DocumentEditorType { get; }

        #endregion

        #region Properties

        /// <summary>
        /// Assigned from the template in OnApplyTemplate, so it is null until the template is
        /// applied; members that may run earlier check for null or for isTemplateApplied.
        /// </summary>
        protected internal RadRichTextBox BodyRichTextBox { get; private set; }

        protected StackPanel WrappingStackPanel { get; private set; }

        /// <summary>
        /// Collapsed in edit mode; otherwise visible and sized to GetUIHeight, so it covers the
        /// header or footer area while the inner editor is not hit-test visible.
        /// </summary>
        protected Rectangle MouseClickRectangle { get; private set; }

        protected SectionLayoutBox AssociatedSectionBox
        {
            get
            {
                return this.associatedSectionBox;
            }
        }

        /// <summary>
        /// Rewires events only when the box changes, or when the same box now maps to another
        /// section, and then invalidates the body. After that it runs the refresh either at once or
        /// through a DelayedExecution, which is created on the first delayed call and reused
        /// afterwards.
        /// </summary>
        protected void SetAssociatedSectionBox(SectionLayoutBox value, bool delayed)
        {
            // Only a box with ChildIndex 0 subscribes to its root document's PresentationChanged,
            // so unsubscribing is done under the same condition and only when the box is being
            // replaced.
            if (this.associatedSectionBox != null && this.associatedSectionBox.ChildIndex == 0 && this.associatedSectionBox != value)
            {
                RadDocument sectionDocument = this.associatedSectionBox.GetRootDocument();
                sectionDocument.PresentationChanged -= this.Document_PresentationChanged;
            }

            // The && binds tighter than ||, so this reads: box changed, or (new box not null and
            // its section differs from the cached one).
            if (this.associatedSectionBox != value || value != null && this.associatedSection != value.AssociatedSection)
            {
                // Runs before the field is overwritten so the handler comes off the previous
                // section and not the new one.
                this.DetachFromSectionEvents();

                this.associatedSectionBox = value;

                if (this.associatedSectionBox != null && this.associatedSectionBox.ChildIndex == 0)
                {
                    RadDocument sectionDocument = this.associatedSectionBox.GetRootDocument();
                    sectionDocument.PresentationChanged += this.Document_PresentationChanged;
                }

                // Cached separately so a later call can detect that the same box now points at
                // another section, and so the right section is detached.
                this.associatedSection = this.associatedSectionBox != null ? this.associatedSectionBox.AssociatedSection : null;

                this.AttachToSectionEvents();

                // Only marks the body stale; the document is reloaded when
                // UpdateOnSectionBoxChanged reaches UpdateBody.
                this.InvalidateBody();
            }

            if (delayed)
            {
                if (this.delayedUpdate == null)
                {
                    this.delayedUpdate = new DelayedExecution(() => this.UpdateOnSectionBoxChanged(), 50);
                }

                this.delayedUpdate.Execute();
            }
            else
            {
                this.UpdateOnSectionBoxChanged();
            }
        }

        private void UpdateOnSectionBoxChanged()
        {
            // Both checks are needed: UpdateBody and UpdateBodyMargin use template parts and the
            // box, so after CleanUp passes null this does nothing.
            if (this.isTemplateApplied && this.associatedSectionBox != null)
            {
                this.UpdateBody();
                this.UpdateBodyMargin();
                this.OnIsInHeaderFooterEditModeChanged();
            }
        }

        /// <summary>
        /// Root document changes can alter fields or styles shown in the body, so the body is
        /// marked for reload rather than rebuilt on every event.
        /// </summary>
        private void Document_PresentationChanged(object sender, EventArgs e)
        {
            this.InvalidateBody();
        }

        protected bool IsInEditHeaderFooterMode
        {
            get
            {
                return this.isInEditHeaderFooterMode;
            }

            set
            {
                // Raising the change handler only on a real change avoids reapplying bindings and
                // visibility when Update passes the same mode again.
                if (this.isInEditHeaderFooterMode != value)
                {
                    this.isInEditHeaderFooterMode = value;
                    this.OnIsInHeaderFooterEditModeChanged();
                }
            }
        }

        protected IUILayerContainer Owner
        {
            get
            {
                return this.owner;
            }
        }

        /// <summary>
        /// Null when no owner layer is set; otherwise it is the editor container that owns that
        /// layer, which is where header/footer UI context and editing context live.
        /// </summary>
        protected internal IDocumentEditorPresenterContainer OwnerDocumentEditor
        {
            get
            {
                if (this.owner == null)
                {
                    return null;
                }

                return this.owner.Owner;
            }
        }

        #endregion

        #region Methods

        internal virtual void SetDefaultStyleKey()
        {
            Theme theme = StyleManager.GetTheme(this);
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(HeaderFooterPresenterBase));
        }

        #endregion

        #region Construction

        /// <summary>
        /// Registers HeaderFooterPresenterBase as the default style key for this type and all
        /// subclasses, so one template serves both header and footer presenters.
        /// </summary>
        static HeaderFooterPresenterBase()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderFooterPresenterBase), new FrameworkPropertyMetadata(typeof(HeaderFooterPresenterBase)));
        }

        public HeaderFooterPresenterBase()
        {
            // Keyboard focus is meant for the inner BodyRichTextBox, so the presenter itself stays
            // out of the tab order.
            this.IsTabStop = false;
        }

        #endregion

        public HeaderFooterPresenterBase(IUILayerContainer owner)
            : this()
        {
            this.owner = owner;
        }

        private void DetachFromSectionEvents()
        {
            if (this.associatedSection != null)
            {
                this.associatedSection.HeadersFootersChanged -= this.AssociatedSection_HeadersFootersChanged;
            }
        }

        private void AttachToSectionEvents()
        {
            if (this.associatedSection != null)
            {
                this.associatedSection.HeadersFootersChanged += this.AssociatedSection_HeadersFootersChanged;
            }
        }

        private void AssociatedSection_HeadersFootersChanged(object sender, EventArgs e)
        {
            this.InvalidateBody();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(HeaderFooterPresenterBase));
        }

        public abstract double GetUIHeight();

        /// <summary>
        /// Before the template exists there is no WrappingStackPanel, so the value is kept in
        /// maxHeightCache and applied in OnApplyTemplate.
        /// </summary>
        public void SetMaxHeight(float maxHeight)
        {
            if (this.isTemplateApplied)
            {
                this.WrappingStackPanel.MaxHeight = maxHeight;
            }
            else
            {
                this.maxHeightCache = maxHeight;
            }
        }

        /// <summary>
        /// If the template is already applied, the inner editor's OwnerUIElement is updated at
        /// once; otherwise OnApplyTemplate applies it later.
        /// </summary>
        public void SetOwner(IUILayerContainer owner)
        {
            this.owner = owner;
            if (this.isTemplateApplied)
            {
                this.BodyRichTextBox.OwnerUIElement = this.owner as UIElement;
            }
        }

        public void Update(SectionLayoutBox associatedSectionBox, bool isInEditHeaderFooterMode, bool shouldFocus)
        {
            this.Update(associatedSectionBox, isInEditHeaderFooterMode, shouldFocus, false);
        }

        /// <summary>
        /// Source updates are suspended for the whole call, so document swaps caused by the new box
        /// or mode are not sent back as user edits. Focus is queued on the Dispatcher, so it runs
        /// after this call returns and after the counter is back to its old value.
        /// </summary>
        public void Update(SectionLayoutBox associatedSectionBox, bool isInEditHeaderFooterMode, bool shouldFocus, bool delayed)
        {
            this.SuspendSourceUpdate();
            this.SetAssociatedSectionBox(associatedSectionBox, delayed);
            this.IsInEditHeaderFooterMode = isInEditHeaderFooterMode;

            // The template may not be applied yet, in which case BodyRichTextBox is still null.
            if (this.BodyRichTextBox != null)
            {
                this.BodyRichTextBox.IsHitTestVisible = isInEditHeaderFooterMode;
            }

            if (this.IsInEditHeaderFooterMode)
            {
                if (shouldFocus)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.BodyRichTextBox.Focus();
                    }));
                }
            }

            this.ResumeSourceUpdate();
        }

        /// <summary>
        /// Clears services and handlers on the inner editor and drops its document's link to the
        /// main document. Passing null to SetAssociatedSectionBox then unsubscribes from the root
        /// document and section; the refresh step does nothing because the box is null.
        /// </summary>
        public void CleanUp()
        {
            if (this.BodyRichTextBox != null)
            {
                this.BodyRichTextBox.SpellChecker = null;
                this.BodyRichTextBox.IgnoredWords = null;
                this.BodyRichTextBox.DocumentPresentationChanged -= new EventHandler<PresentationChangedEventArgs>(this.BodyRichTextBox_DocumentPresentationChanged);
                this.BodyRichTextBox.ProtectionAuthenticationProvider = null;

                this.BodyRichTextBox.Document.MainDocument = null;
            }

            this.DetachFromOwnerEditorEvents();

            this.SetAssociatedSectionBox(null, false);
        }

        /// <summary>
        /// Switches the inner editor between a passive preview and an editor. It returns early if
        /// the template or box is missing, because every step touches template parts.
        /// </summary>
        private void OnIsInHeaderFooterEditModeChanged()
        {
            if (!this.isTemplateApplied || this.AssociatedSectionBox == null)
            {
                return;
            }

            this.BodyRichTextBox.IsFocusable = this.IsInEditHeaderFooterMode;

            // An empty body is hidden outside edit mode but stays visible while editing, so there
            // is a place to type.
            if (!this.IsInEditHeaderFooterMode && this.BodyRichTextBox.Document.IsEmpty)
            {
                this.BodyRichTextBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.BodyRichTextBox.Visibility = Visibility.Visible;
            }

            if (this.IsInEditHeaderFooterMode)
            {
                this.MouseClickRectangle.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.MouseClickRectangle.Visibility = Visibility.Visible;
                this.MouseClickRectangle.Height = this.GetUIHeight();
            }

            // Outside edit mode selection, menus, toolbars and dialogs are turned off. In edit
            // mode those three flags are bound to the owner editor's own properties, so later
            // changes on the owner carry over.
            if (!this.IsInEditHeaderFooterMode)
            {
                this.BodyRichTextBox.IsSelectionEnabled = false;
                this.BodyRichTextBox.IsContextMenuEnabled = false;
                this.BodyRichTextBox.IsSelectionMiniToolBarEnabled = false;
                this.BodyRichTextBox.IsImageMiniToolBarEnabled = false;
                this.BodyRichTextBox.FindReplaceDialog = null;
                this.BodyRichTextBox.InsertSymbolWindow = null;
            }
            else
            {
                RadRichTextBox ownerEditor = this.OwnerDocumentEditor as RadRichTextBox;

                this.BodyRichTextBox.IsSelectionEnabled = true;

                if (ownerEditor != null)
                {
                    BindingOperations.SetBinding(this.BodyRichTextBox, RadRichTextBox.IsContextMenuEnabledProperty, new Binding("IsContextMenuEnabled") { Source = ownerEditor });
                    BindingOperations.SetBinding(this.BodyRichTextBox, RadRichTextBox.IsSelectionMiniToolBarEnabledProperty, new Binding("IsSelectionMiniToolBarEnabled") { Source = ownerEditor });
                    BindingOperations.SetBinding(this.BodyRichTextBox, RadRichTextBox.IsImageMiniToolBarEnabledProperty, new Binding("IsImageMiniToolBarEnabled") { Source = ownerEditor });

                    // Passing true wraps the provider assignment in SuspendInvalidatePermissions
                    // and ResumeInvalidatePermissions on the body document.
                    this.SynchronizeProtectionProperties(true);
                }
            }
        }

        /// <summary>
        /// Cheap flag reset only; callers rely on a later UpdateBody to rebuild.
        /// </summary>
        public void InvalidateBody()
        {
            this.isBodyValid = false;
        }

        /// <summary>
        /// When this presenter made the last change, its editor already holds that content, so only
        /// protection settings and layout are refreshed. Otherwise a stale body is replaced with
        /// GetBody's document, or an empty RadDocument when GetBody returns null.
        /// </summary>
        internal void UpdateBody()
        {
            if (this.isTemplateApplied)
            {
                if (this.OwnerDocumentEditor.HeaderFooterUIContext.LastChangeSource != this)
                {
                    if (!this.isBodyValid)
                    {
                        RadDocument body = this.GetBody();

                        if (body == null)
                        {
                            body = new RadDocument();
                        }

                        // Linking to the root document lets the body take style properties from
                        // the main document.
                        body.ShouldUseMainDocumentStyleProperties = true;
                        body.MainDocument = this.AssociatedSectionBox.GetRootDocument();

                        // Measuring and preparing are skipped for an empty body, which has nothing
                        // to lay out.
                        if (!body.IsEmpty)
                        {
                            body.MeasureAndArrangeInDefaultSize();
                            body.PrepareAsHeaderFooter(this.AssociatedSectionBox);
                        }

                        // The swap runs with source updates suspended, so it does not call
                        // UpdateSource back into the owner.
                        this.SetDocumentSilently(body);
                        this.isBodyValid = true;
                    }
                }
                else
                {
                    // Copies the main document's protection settings into a new
                    // DocumentProtectionSettings, so the body's settings follow the main
                    // document's current protection state.
                    RadDocument mainDocument = this.AssociatedSectionBox.GetRootDocument();
                    this.BodyRichTextBox.Document.SetProtectionSettingsSilently(new DocumentProtectionSettings(mainDocument.ProtectionSettings));

                    this.BodyRichTextBox.UpdateEditorLayoutCommandCallback();
                }
            }
        }

        protected abstract RadDocument GetBody();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // GetTemplateChild returns null for a missing part, so a template without these names
            // fails later when the parts are used.
            this.BodyRichTextBox = (RadRichTextBox)this.GetTemplateChild(BodyRichTextBoxName);

            this.MouseClickRectangle = (Rectangle)this.GetTemplateChild(FadingRectangleName);

            this.WrappingStackPanel = (StackPanel)this.GetTemplateChild(WrappingStackPanelName);

            // NaN is the marker for no cached value from SetMaxHeight.
            if (!float.IsNaN(this.maxHeightCache))
            {
                this.WrappingStackPanel.MaxHeight = this.maxHeightCache;
            }

            // Set before UpdateBody below, which returns at once while this flag is false.
            this.isTemplateApplied = true;

            this.BodyRichTextBox.Document.MeasureAndArrangeInDefaultSize();

            this.BodyRichTextBox.DisableClipping = true;

            if (this.owner != null)
            {
                this.BodyRichTextBox.OwnerUIElement = this.owner as UIElement;
            }

            // With an owner, the inner editor copies the owner editor's properties, listens for
            // later sync requests, and takes the owner's shortcuts. Without one, spell checking is
            // simply turned off.
            if (this.Owner != null)
            {
                RadRichTextBox ownerEditor = (RadRichTextBox)this.OwnerDocumentEditor;
                this.BodyRichTextBox.CopyEditorPropertyValuesFrom(ownerEditor, false);
                this.AttachToOwnerEditorEvents();

                SyncronizeInputBindings(ownerEditor, this.BodyRichTextBox);
            }
            else
            {
                this.BodyRichTextBox.IsSpellCheckingEnabled = false;
            }

            if (this.associatedSectionBox != null)
            {
                this.UpdateBody();
                this.UpdateBodyMargin();
            }

            // The handlers are attached after the first UpdateBody, so loading the initial body
            // raises no DocumentPresentationChanged handling here.
            this.BodyRichTextBox.GotFocus += this.BodyRichTextBox_GotFocus;
            this.BodyRichTextBox.DocumentPresentationChanged += new EventHandler<PresentationChangedEventArgs>(this.BodyRichTextBox_DocumentPresentationChanged);
            this.OnIsInHeaderFooterEditModeChanged();
        }

        /// <summary>
        /// Copies the current user and protection authentication provider from the owner editor;
        /// nothing happens if the owner is not a RadRichTextBox.
        /// </summary>
        private void SynchronizeProtectionProperties(bool suspendInvalidatePermissions)
        {
            RadRichTextBox ownerEditor = this.OwnerDocumentEditor as RadRichTextBox;
            if (ownerEditor != null)
            {
                this.BodyRichTextBox.CurrentUser = ownerEditor.CurrentUser;

                if (suspendInvalidatePermissions)
                {
                    this.BodyRichTextBox.Document.SuspendInvalidatePermissions();
                }

                this.BodyRichTextBox.ProtectionAuthenticationProvider = ownerEditor.ProtectionAuthenticationProvider;

                if (suspendInvalidatePermissions)
                {
                    this.BodyRichTextBox.Document.ResumeInvalidatePermissions();
                }
            }
        }

        private void AttachToOwnerEditorEvents()
        {
            if (this.Owner != null)
            {
                // The editor that was subscribed to is kept, so DetachFromOwnerEditorEvents
                // removes handlers from that same instance even if the owner changes later.
                this.attachedToDocumentEditor = this.OwnerDocumentEditor;
                this.attachedToDocumentEditor.HeaderFooterUIContext.HeaderFooterEditorPropertiesSynchronizationNeeded += this.HeaderFooterUIContext_HeaderFooterEditorPropertiesSynchronizationNeeded;
                this.attachedToDocumentEditor.ProtectionStateChanged += this.OwnerEditor_ProtectionStateChanged;
            }
        }

        private void DetachFromOwnerEditorEvents()
        {
            if (this.attachedToDocumentEditor != null)
            {
                this.attachedToDocumentEditor.HeaderFooterUIContext.HeaderFooterEditorPropertiesSynchronizationNeeded -= this.HeaderFooterUIContext_HeaderFooterEditorPropertiesSynchronizationNeeded;
                this.attachedToDocumentEditor.ProtectionStateChanged -= this.OwnerEditor_ProtectionStateChanged;
            }
        }

		/// <summary>
		/// Source updates are suspended, and try/finally makes sure the counter is restored even if
		/// synchronizing throws.
		/// </summary>
		void OwnerEditor_ProtectionStateChanged(object sender, EventArgs e)
		{
            this.SuspendSourceUpdate();
			try
			{
                this.SynchronizeProtectionProperties(false);
			}
			finally
			{
                this.ResumeSourceUpdate();
			}
		}

        /// <summary>
        /// Runs when the owner asks headers and footers to pick up its editor properties again,
        /// repeating the copy done in OnApplyTemplate.
        /// </summary>
        private void HeaderFooterUIContext_HeaderFooterEditorPropertiesSynchronizationNeeded(object sender, EventArgs e)
        {
            RadRichTextBox ownerEditor = (RadRichTextBox)this.Owner.Owner;
            this.BodyRichTextBox.CopyEditorPropertyValuesFrom(ownerEditor, false);
        }

        /// <summary>
        /// Once the inner editor gets focus, the owner is told which section and header/footer type
        /// is being edited and is given this editor as the active one, with this presenter's editor
        /// type.
        /// </summary>
        private void BodyRichTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.Owner != null && this.OwnerDocumentEditor != null && this.AssociatedSectionBox != null)
            {
                this.UpdateOwnerUIContext();
                this.UpdateOwnerEditingContext(new HeaderFooterEditingContext(this.AssociatedSectionBox.AssociatedSection, this.AssociatedSectionBox.GetHeaderFooterType()));

                this.OwnerDocumentEditor.SetActiveDocumentEditor(this.BodyRichTextBox, this.DocumentEditorType);
            }
        }


        protected abstract void UpdateSource();

        protected abstract void UpdateBodyMargin();

	    protected abstract void UpdateOwnerUIContext();

        protected abstract void UpdateOwnerEditingContext(HeaderFooterEditingContext context);

        /// <summary>
        /// Rebuilds the inner editor's bindings from the listed commands. Each gesture comes from
        /// the main editor's current bindings, or from RadRichTextBox.DefaultInputBindings if the
        /// main editor has none for that command. Each command is resolved against the main editor,
        /// so a gesture typed in the header or footer runs the main editor's command.
        /// </summary>
        private static void SyncronizeInputBindings(RadRichTextBox mainEditor, RadRichTextBox activeEditor)
        {
            var relatedCommands = new[]
            {
                RichTextBoxCommands.NewDocument,        
                RichTextBoxCommands.OpenDocument,
                RichTextBoxCommands.Print,
                RichTextBoxCommands.PrintPreview,
                RichTextBoxCommands.Save,
                RichTextBoxCommands.ToggleFormattingSymbols,
                RichTextBoxCommands.ChangeLayoutMode,
                RichTextBoxCommands.InsertSectionBreak,
                RichTextBoxCommands.InsertPageBreak,
                RichTextBoxCommands.ShowInsertHyperlinkDialog,
                RichTextBoxCommands.ShowManageBookmarksDialog,
                RichTextBoxCommands.ChangePageMargins,
                RichTextBoxCommands.ChangePageOrientation,
                RichTextBoxCommands.ChangePaperType,
                RichTextBoxCommands.ToggleSpellChecking,
                RichTextBoxCommands.InsertComment,
                RichTextBoxCommands.DeleteComment,
                RichTextBoxCommands.DeleteAllComments,
                RichTextBoxCommands.GoToNextComment,
                RichTextBoxCommands.GoToPreviousComment,
                RichTextBoxCommands.ToggleComments,
                RichTextBoxCommands.ChangeSectionHeaderTopMargin,
                RichTextBoxCommands.ChangeSectionFooterBottomMargin,
                RichTextBoxCommands.ToggleDifferentFirstPageHeaderFooter,
                RichTextBoxCommands.ToggleDifferentOddAndEvenPagesHeaderFooter,
                RichTextBoxCommands.ToggleHeaderFooterLinkToPrevious,
                RichTextBoxCommands.ShowFloatingBlockPropertiesDialog,
                RichTextBoxCommands.ChangeAllFieldsDisplayMode,
                RichTextBoxCommands.PreviewFirstMailMergeDataRecord,
                RichTextBoxCommands.PreviewPreviousMailMergeDataRecord,
                RichTextBoxCommands.PreviewNextMailMergeDataRecord,
                RichTextBoxCommands.PreviewLastMailMergeDataRecord,
                RichTextBoxCommands.InsertMergeFieldEmpty,
                RichTextBoxCommands.MailMerge,
                RichTextBoxCommands.ToggleMergeFieldsHighlight,
                RichTextBoxCommands.ChangeImageWrappingStyle,
                RichTextBoxCommands.ConvertImageToImageInline,
                RichTextBoxCommands.EditHeader,
                RichTextBoxCommands.EditFooter,
                RichTextBoxCommands.ExitHeaderFooterEditMode,
                RichTextBoxCommands.ShowStyleFormattingPropertiesDialog,
                RichTextBoxCommands.ShowManageStylesDialog,
                RichTextBoxCommands.ToggleDocumentProtection,
                RichTextBoxCommands.ShowChangeEditingPermissionsDialog
            };

            // A new collection is built from the main editor's bindings, so the loop reads a
            // separate collection and not the live one.
            InputBindingCollection originalMainEditorBindings = new InputBindingCollection(mainEditor.InputBindings);
            InputBindingCollection defaultMainEditorBindings = RadRichTextBox.DefaultInputBindings;
            InputBindingCollection activeEditorBindings = activeEditor.InputBindings;

            // Cleared first, so the inner editor ends up with only these mapped gestures plus the
            // command-less bindings added below.
            activeEditorBindings.Clear();

            foreach (RoutedCommand command in relatedCommands)
            {
                var bindings = FindInputBindingsForCommand(originalMainEditorBindings, command);

                if (!bindings.Any())
                {
                    // Example: if the main editor has no binding for Save, the gestures that
                    // DefaultInputBindings gives Save are used.
                    bindings = FindInputBindingsForCommand(defaultMainEditorBindings, command);
                }

                foreach (InputBinding binding in bindings)
                {
                    ICommand resolvedBinding = ((RichTextBoxRoutedCommand)binding.Command).ResolveRichTextBoxCommand(mainEditor);

                    activeEditorBindings.Add(new InputBinding(resolvedBinding, binding.Gesture));
                }
            }

            if (originalMainEditorBindings != null)
            {
                // Bindings with no command are copied unchanged, with the same instances.
                foreach (InputBinding binding in originalMainEditorBindings)
                {
                    if (binding.Command == null)
                    {
                        activeEditorBindings.Add(binding);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty sequence for a null collection and matches commands by reference.
        /// </summary>
        private static IEnumerable<InputBinding> FindInputBindingsForCommand(InputBindingCollection inputBindings, RoutedCommand command)
        {
            if (inputBindings == null)
            {
                return Enumerable.Empty<InputBinding>();
            }

            return inputBindings.Cast<InputBinding>().Where(ib => ib.Command == command);
        }

        /// <summary>
        /// Throws on a null document. The outgoing document's MainDocument link is cleared before
        /// the swap, and the counter is raised so the swap's presentation change is not sent back
        /// as an edit.
        /// </summary>
        protected void SetDocumentSilently(RadDocument document)
        {
            Guard.ThrowExceptionIfNull(document, "Header/Footer body can't be null.");

            this.SuspendSourceUpdate();

            try
            {
                this.BodyRichTextBox.Document.MainDocument = null;

                this.BodyRichTextBox.Document = document;
            }
            finally
            {
                this.ResumeSourceUpdate();
            }
        }

        /// <summary>
        /// Pushes content to the owner only for user-initiated changes in edit mode while nothing
        /// is suspended. It marks this presenter as LastChangeSource, so its own next UpdateBody
        /// keeps the editor's content instead of reloading it.
        /// </summary>
        private void BodyRichTextBox_DocumentPresentationChanged(object sender, PresentationChangedEventArgs e)
        {
            if (this.suspendSourceUpdateCounter == 0 && this.IsInEditHeaderFooterMode && e.IsUserInitiated)
            {
                this.OwnerDocumentEditor.HeaderFooterUIContext.LastChangeSource = this;
                this.UpdateSource();
            }
        }

        /// <summary>
        /// A counter rather than a flag, so nested suspensions work: Update and SetDocumentSilently
        /// can overlap, and edits resume only when every Suspend has a matching Resume.
        /// </summary>
        private void SuspendSourceUpdate()
        {
            this.suspendSourceUpdateCounter++;
        }

        private void ResumeSourceUpdate()
        {
            this.suspendSourceUpdateCounter--;
        }

        internal void InvalidatePresenterMeasure()
        {
            // The nested editor may not exist before the template is applied, so a null editor is
            // skipped.
            IDocumentEditorPresenterContainer bodyEditor = this.BodyRichTextBox;
            if (bodyEditor != null)
            {
                bodyEditor.InvalidateEditorMeasure();
            }
        }

        internal void InvalidatePresenterArrange()
        {
            IDocumentEditorPresenterContainer bodyEditor = this.BodyRichTextBox;
            if (bodyEditor != null)
            {
                bodyEditor.InvalidateEditorArrange();
            }
        }

        #region Fields

        /// <summary>
        /// These must match the x:Name values in the control template; OnApplyTemplate looks the
        /// parts up by these strings.
        /// </summary>
        private const string BodyRichTextBoxName = "BodyRichTextBox";
        private const string FadingRectangleName = "FadingRectangle";
        private const string WrappingStackPanelName = "WrappingStackPanel";

        private SectionLayoutBox associatedSectionBox;
        private Section associatedSection;
        private IUILayerContainer owner;
        private bool isInEditHeaderFooterMode;
        /// <summary>
        /// Greater than zero while source updates are suspended; each increment is paired with a
        /// decrement.
        /// </summary>
        private int suspendSourceUpdateCounter;
        private bool isTemplateApplied;
        private IDocumentEditorPresenterContainer attachedToDocumentEditor;
        /// <summary>
        /// False after any invalidation; set true only after UpdateBody has loaded a new body.
        /// </summary>
        private bool isBodyValid;
        private DelayedExecution delayedUpdate;

        /// <summary>
        /// NaN until SetMaxHeight runs before the template exists.
        /// </summary>
        private float maxHeightCache = float.NaN;

        #endregion
    }
}
