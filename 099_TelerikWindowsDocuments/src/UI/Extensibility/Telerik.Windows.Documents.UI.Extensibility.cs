/*
 * Finds the editor's replaceable dialogs, mini toolbars, context menu and layers builder through
 * MEF, and hands out one implementation of each on request. Each ImportMany property is an import
 * target holding every discovered export of one interface, each paired with IsDefault metadata.
 * Every internal getter first calls AssureImportsAreSatisfied, which runs composition at most once
 * per manager instance. It then passes its array to GetDefaultablePart, which prefers a
 * non-default export over the default one. GetLayersBuilder takes its own path: it composes only
 * while the builder import is still null, and otherwise falls back to a fresh UILayersBuilder.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;

    using Telerik.Windows.Documents.UI.Layers;
    /// <summary>
    /// Provides a set of methods that import and get the UI extension parts of the editor.
    /// </summary>
    public class UIExtensibilityManager
    {
        /// <summary>
        /// Set only after SatisfyImports returns, so composition runs once per instance. If that
        /// call throws, the flag stays false and the next getter tries again.
        /// </summary>
        private bool importsSatisfied;

        /// <summary>
        /// Each ImportMany array holds the lazily created exports of one interface with their
        /// IDefaultablePart metadata. No part instance is built until GetDefaultablePart reads
        /// Value on the chosen entry, so unused exports are never constructed.
        /// </summary>
        [ImportMany(typeof(IParagraphPropertiesDialog))]
        public Lazy<IParagraphPropertiesDialog, IDefaultablePart>[] ParagraphDialogs { get; set; }

        [ImportMany(typeof(IInsertSymbolWindow))]
        public Lazy<IInsertSymbolWindow, IDefaultablePart>[] InsertSymbolDialogs { get; set; }

        [ImportMany(typeof(IInsertHyperlinkDialog))]
        public Lazy<IInsertHyperlinkDialog, IDefaultablePart>[] InsertHyperLinkDialogs { get; set; }

        [ImportMany(typeof(IManageBookmarksDialog))]
        public Lazy<IManageBookmarksDialog, IDefaultablePart>[] ManageBookmarksDialogs { get; set; }

        [ImportMany(typeof(IFindReplaceDialog))]
        public Lazy<IFindReplaceDialog, IDefaultablePart>[] FindReplaceDialogs { get; set; }

        [ImportMany(typeof(IInsertTableDialog))]
        public Lazy<IInsertTableDialog, IDefaultablePart>[] InsertTableDialogs { get; set; }

        [ImportMany(typeof(ITablePropertiesDialog))]
        public Lazy<ITablePropertiesDialog, IDefaultablePart>[] TablePropertiesDialogs { get; set; }

        [ImportMany(typeof(ITableBordersDialog))]
        public Lazy<ITableBordersDialog, IDefaultablePart>[] TableBordersDialogs { get; set; }

        [ImportMany(typeof(IFontPropertiesDialog))]
        public Lazy<IFontPropertiesDialog, IDefaultablePart>[] FontPropertiesDialogs { get; set; }

        [ImportMany(typeof(ISpellCheckingDialog))]
        public Lazy<ISpellCheckingDialog, IDefaultablePart>[] SpellCheckingDialogs { get; set; }

        [ImportMany(typeof(IEditCustomDictionaryDialog))]
        public Lazy<IEditCustomDictionaryDialog, IDefaultablePart>[] EditCustomDictionaryDialogs { get; set; }

        [ImportMany(typeof(ISelectionMiniToolBar))]
        public Lazy<ISelectionMiniToolBar, IDefaultablePart>[] SelectionMiniToolBars { get; set; }

        [ImportMany(typeof(IContextMenu))]
        public Lazy<IContextMenu, IDefaultablePart>[] ContextMenus { get; set; }

        [ImportMany(typeof(IImageEditorDialog))]
        public Lazy<IImageEditorDialog, IDefaultablePart>[] ImageEditorDialogs { get; set; }

        /// <summary>
        /// Despite the singular name, this property holds an array of exports like the others;
        /// GetFloatingBlockPropertiesDialog reads it.
        /// </summary>
        [ImportMany(typeof(IFloatingBlockPropertiesDialog))]
        public Lazy<IFloatingBlockPropertiesDialog, IDefaultablePart>[] FloatingBlockPropertiesDialog { get; set; }

        [ImportMany(typeof(ITabStopsPropertiesDialog))]
        public Lazy<ITabStopsPropertiesDialog, IDefaultablePart>[] TabStopsPropertiesDialog { get; set; }

        [ImportMany(typeof(IImageMiniToolBar))]
        public Lazy<IImageMiniToolBar, IDefaultablePart>[] ImageMiniToolBars { get; set; }

        [ImportMany(typeof(IInsertDateTimeDialog))]
        public Lazy<IInsertDateTimeDialog, IDefaultablePart>[] InsertDateTimeDialog { get; set; }

        [ImportMany(typeof(IProtectDocumentDialog))]
        public Lazy<IProtectDocumentDialog, IDefaultablePart>[] ProtectDocumentDialog { get; set; }

        [ImportMany(typeof(IUnprotectDocumentDialog))]
        public Lazy<IUnprotectDocumentDialog, IDefaultablePart>[] UnprotectDocumentDialog { get; set; }

        [ImportMany(typeof(IChangeEditingPermissionsDialog))]
        public Lazy<IChangeEditingPermissionsDialog, IDefaultablePart>[] ChangeEditingPermissionsDialog { get; set; }

        [ImportMany(typeof(IStyleFormattingPropertiesDialog))]
        public Lazy<IStyleFormattingPropertiesDialog, IDefaultablePart>[] StyleFormattingPropertiesDialog { get; set; }

        [ImportMany(typeof(IManageStylesDialog))]
        public Lazy<IManageStylesDialog, IDefaultablePart>[] ManageStylesDialog { get; set; }

        [ImportMany(typeof(IInsertCrossReferenceWindow))]
        public Lazy<IInsertCrossReferenceWindow, IDefaultablePart>[] InsertCrossReferenceWindows { get; set; }

        [ImportMany(typeof(IInsertTableOfContentsDialog))]
        public Lazy<IInsertTableOfContentsDialog, IDefaultablePart>[] InsertTableOfContentsDialogs { get; set; }

        [ImportMany(typeof(IAddNewBibliographicSourceDialog))]
        public Lazy<IAddNewBibliographicSourceDialog, IDefaultablePart>[] AddNewBibliographicSourceDialog { get; set; }

        [ImportMany(typeof(IManageBibliographicSourcesDialog))]
        public Lazy<IManageBibliographicSourcesDialog, IDefaultablePart>[] ManageBibliographicSourcesDialog { get; set; }

        [ImportMany(typeof(IInsertCaptionDialog))]
        public Lazy<IInsertCaptionDialog, IDefaultablePart>[] InsertCaptionDialogs { get; set; }

        [ImportMany(typeof(IWatermarkSettingsDialog))]
        public Lazy<IWatermarkSettingsDialog, IDefaultablePart>[] WatermarkSettingsDialogs { get; set; }

        [ImportMany(typeof(INotesDialog))]
        public Lazy<INotesDialog, IDefaultablePart>[] NotesDialogs { get; set; }

        [ImportMany(typeof(ISetNumberingValueDialog))]
        public Lazy<ISetNumberingValueDialog, IDefaultablePart>[] SetNumberingValueDialog { get; set; }

        [ImportMany(typeof(ICodeFormattingDialog))]
        public Lazy<ICodeFormattingDialog, IDefaultablePart>[] CodeFormattingDialog { get; set; }

        [ImportMany(typeof(ISectionColumnsDialog))]
        public Lazy<ISectionColumnsDialog, IDefaultablePart>[] SectionColumnsDialogs { get; set; }
        
        /// <summary>
        /// Gets or sets the layers builder, that will construct the <see cref="IUILayer"/> instances for the visual document area.
        /// </summary>
        [Import(typeof(UILayersBuilder), AllowDefault = true)]
        public UILayersBuilder UILayersBuilder { get; set; }

        /// <summary>
        /// Guards the one-time composition that every dialog getter depends on. Without it, the
        /// import arrays stay null unless assigned directly, and each getter returns null.
        /// </summary>
        internal void AssureImportsAreSatisfied()
        {
            // A plain field check, so every call after a successful composition returns
            // immediately without touching the container.
            if (!importsSatisfied)
            {
                // Composition targets this very instance, so the attributed properties of this
                // class are what it fills.
                RadCompositionInitializer.SatisfyImports(this);
                importsSatisfied = true;
            }
        }

        /// <summary>
        /// Typical getter: compose on first use, then pick one part from the matching array. A null
        /// result means no export of IParagraphPropertiesDialog was available, and the caller
        /// receives null.
        /// </summary>
        internal IParagraphPropertiesDialog GetParagraphPropertiesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ParagraphDialogs);
        }

        internal IInsertSymbolWindow GetInsertSymbolWindow()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertSymbolDialogs);
        }

        internal IInsertHyperlinkDialog GetInsertHyperlinkDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertHyperLinkDialogs);
        }

        internal IManageBookmarksDialog GetManageBookmarksDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ManageBookmarksDialogs);
        }

        internal IFindReplaceDialog GetFindReplaceDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.FindReplaceDialogs);
        }

        internal IInsertTableDialog GetInsertTableDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertTableDialogs);
        }

        internal ITablePropertiesDialog GetTablePropertiesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.TablePropertiesDialogs);
        }

        internal ITableBordersDialog GetTableBordersDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.TableBordersDialogs);
        }

        internal IFontPropertiesDialog GetFontPropertiesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.FontPropertiesDialogs);
        }

        internal ISpellCheckingDialog GetSpellCheckingDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.SpellCheckingDialogs);
        }

        internal IEditCustomDictionaryDialog GetEditCustomDictionaryDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.EditCustomDictionaryDialogs);
        }

        internal ISelectionMiniToolBar GetSelectionMiniToolBar()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.SelectionMiniToolBars);
        }

        internal IContextMenu GetContextMenu()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ContextMenus);
        }

        internal IImageEditorDialog GetImageEditorDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ImageEditorDialogs);
        }

        internal IFloatingBlockPropertiesDialog GetFloatingBlockPropertiesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.FloatingBlockPropertiesDialog);
        }

        internal ITabStopsPropertiesDialog GetTabStopsPropertiesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.TabStopsPropertiesDialog);
        }

        internal IImageMiniToolBar GetImageMiniToolBar()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ImageMiniToolBars);
        }
        
        internal IInsertDateTimeDialog GetInsertDateTimeDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertDateTimeDialog);
        }

        internal IProtectDocumentDialog GetProtectDocumentDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ProtectDocumentDialog);
        }

        internal IUnprotectDocumentDialog GetUnprotectDocumentDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.UnprotectDocumentDialog);
        }

        internal IChangeEditingPermissionsDialog GetChangeEditingPermissionsDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ChangeEditingPermissionsDialog);
        }

        internal IStyleFormattingPropertiesDialog GetStyleFormattingPropertiesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.StyleFormattingPropertiesDialog);
        }

        internal IManageStylesDialog GetManageStylesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ManageStylesDialog);
        }

        internal IInsertCrossReferenceWindow GetInsertCrossReferenceWindow()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertCrossReferenceWindows);
        }

        internal IInsertTableOfContentsDialog GetInsertTableOfContentsDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertTableOfContentsDialogs);
        }

        internal IAddNewBibliographicSourceDialog GetAddNewBibliographicSourceDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.AddNewBibliographicSourceDialog);
        }

        internal IManageBibliographicSourcesDialog GetManageBibliographicSourcesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.ManageBibliographicSourcesDialog);
        }

        internal IInsertCaptionDialog GetInsertCaptionDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.InsertCaptionDialogs);
        }

        internal IWatermarkSettingsDialog GetWatermarkSettingsDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.WatermarkSettingsDialogs);
        }

        internal INotesDialog GetNotesDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.NotesDialogs);
        }

        internal ISetNumberingValueDialog GetSetNumberingValueDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.SetNumberingValueDialog);
        }

        /// <summary>
        /// Follows the same compose-then-pick pattern as the other getters, reading
        /// CodeFormattingDialog.
        /// </summary>
        internal ICodeFormattingDialog GeCodeFormattingDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.CodeFormattingDialog);
        }

        internal ISectionColumnsDialog GetSectionColumnsDialog()
        {
            this.AssureImportsAreSatisfied();

            return this.GetDefaultablePart(this.SectionColumnsDialogs);
        }

        /// <summary>
        /// Chooses one part from an export array. The first entry whose metadata says it is not the
        /// default wins; otherwise the first default entry wins; otherwise the result is null.
        /// Example: for [A (IsDefault true), B (false), C (false)] the result is B, and for [A
        /// (true)] alone it is A. Array order decides among several non-default exports.
        /// </summary>
        private T GetDefaultablePart<T>(Lazy<T, IDefaultablePart>[] partCollection) where T : class
        {
            // A null array means composition never filled it and nothing assigned it, so there is
            // nothing to choose from.
            if (partCollection == null)
            {
                return null;
            }

            // Replacement parts take precedence over the built-in default. FirstOrDefault yields
            // null on an empty array, which drops through to the default search.
            var part = partCollection.Where(p => !p.Metadata.IsDefault).FirstOrDefault();

            if (part != null)
            {
                // Reading Value creates the part on first access. The Lazy keeps that instance, so
                // repeated calls through the same array return the same object.
                return part.Value;
            }

            // Reached only when no entry is marked non-default; with several defaults, the
            // earliest in the array is used.
            var defaultPart = partCollection.Where(p => p.Metadata.IsDefault).FirstOrDefault();

            if (defaultPart != null)
            {
                return defaultPart.Value;
            }

            // Reached for an empty array.
            return null;
        }
        
        /// <summary>
        /// Returns the imported builder when one exists, and otherwise a new UILayersBuilder.
        /// Composition is triggered here only while the property is null, so a builder assigned
        /// directly is returned without composing.
        /// </summary>
        internal UILayersBuilder GetLayersBuilder()
        {
            if (this.UILayersBuilder == null)
            {
                this.AssureImportsAreSatisfied();
            }

            // AllowDefault on the import lets composition succeed when no builder is exported,
            // which leaves this property null.
            if (this.UILayersBuilder != null)
            {
                return this.UILayersBuilder;
            }

            // The fallback is not stored in the property, so each call in that case constructs a
            // separate builder.
            return new UILayersBuilder();
        }
        
        /// <summary>
        /// Metadata view for the exports: MEF maps each export's IsDefault metadata value onto this
        /// property, and GetDefaultablePart uses it to rank the parts of each array.
        /// </summary>
        public interface IDefaultablePart
        {
            bool IsDefault { get; }
        }
    }
}
