/*
 * Exposes a RadRichTextBox to UI Automation as an element of type Document. The constructor
 * creates one text, one scroll and one value provider for the owner. GetPattern returns those same
 * instances for the Text, Scroll and Value patterns and defers to the base peer for any other
 * pattern. The peer reports no child peers, so clients reach the content through the text and
 * value patterns rather than the element tree. In Full automation mode, the item status holds a
 * serialized list of the editor's properties.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.RichTextBox;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Txt;

namespace Telerik.Windows.Automation.Peers
{
    public class RadRichTextBoxAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// The providers are created once per peer and reused. The text provider subscribes to
        /// editor events in its constructor, so building it only once keeps a single set of
        /// handlers for each peer.
        /// </summary>
        private readonly TextProvider textProvider;
        private readonly ScrollProvider scrollProvider;
        private readonly ValueProvider valueProvider;
        /// <summary>
        /// Typed reference to the owner, so SerializeProperties can read editor-specific properties
        /// without casting Owner.
        /// </summary>
        private readonly RadRichTextBox radRichTextBox;

        public RadRichTextBoxAutomationPeer(RadRichTextBox owner)
            : base(owner)
        {
            this.radRichTextBox = owner;
            // The text and scroll providers receive this peer so they can raise automation events
            // on it and check IsEnabled.
            this.textProvider = new TextProvider(this, owner);
            this.scrollProvider = new ScrollProvider(this, owner);
            this.valueProvider = new ValueProvider(owner);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Document;
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type of the owner, so a subclass of RadRichTextBox reports its own
            // class name.
            return this.Owner.GetType().Name;
        }

        protected override string GetHelpTextCore()
        {
            // The help text is the fixed string "RadRichTextBox", even when the owner is a
            // subclass.
            return "RadRichTextBox";
        }

        /// <summary>
        /// Each call returns the cached provider for a supported pattern, so repeated queries get
        /// the same object.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Text)
            {
                return this.textProvider;
            }

            if (patternInterface == PatternInterface.Scroll)
            {
                return this.scrollProvider;
            }

            if (patternInterface == PatternInterface.Value)
            {
                return this.valueProvider;
            }

            return base.GetPattern(patternInterface);
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // A new empty list is returned on every call, so automation clients see no child
            // elements under the editor.
            List<AutomationPeer> children = new List<AutomationPeer>();
            return children;
        }

        protected override string GetItemStatusCore()
        {
            // AutomationManager.AutomationMode is a global setting. Only Full exposes the
            // serialized properties. Disabled, Peers and ContentOnly keep the base status. Any
            // other value throws NotSupportedException.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Full:
                    return this.SerializeProperties();
                case AutomationMode.Disabled:
                case AutomationMode.Peers:
                case AutomationMode.ContentOnly:
                    return base.GetItemStatusCore();
                default:
                    throw new NotSupportedException("Not supported Automation mode.");
            }
        }

        private string SerializeProperties()
        {
            // The list starts from the properties the control itself reports. Each editor-specific
            // setting is then appended as a name and value pair before the whole list is
            // serialized into one status string.
            var properties = this.radRichTextBox.ListControlProperties();
            properties.Add(new PropertyValuePair("AcceptsReturn", this.radRichTextBox.AcceptsReturn));
            properties.Add(new PropertyValuePair("AcceptsTab", this.radRichTextBox.AcceptsTab));
            properties.Add(new PropertyValuePair("AllowScaling", this.radRichTextBox.AllowScaling));
            properties.Add(new PropertyValuePair("AutoInsertHyperlinks", this.radRichTextBox.AutoInsertHyperlinks));
            properties.Add(new PropertyValuePair("CaretColor", this.radRichTextBox.CaretColor));
            properties.Add(new PropertyValuePair("CommentPaneMinWidth", this.radRichTextBox.CommentPaneMinWidth));
            properties.Add(new PropertyValuePair("CurrentVisiblePage", this.radRichTextBox.CurrentVisiblePage));
            properties.Add(new PropertyValuePair("EmailPattern", this.radRichTextBox.EmailPattern));
            properties.Add(new PropertyValuePair("FieldShadingMode", this.radRichTextBox.FieldShadingMode));
            properties.Add(new PropertyValuePair("HorizontalOffset", this.radRichTextBox.HorizontalOffset));
            properties.Add(new PropertyValuePair("HorizontalScrollBarVisibility", this.radRichTextBox.HorizontalScrollBarVisibility));
            properties.Add(new PropertyValuePair("HyperlinkNavigationMode", this.radRichTextBox.HyperlinkNavigationMode));
            properties.Add(new PropertyValuePair("HyperlinkPattern", this.radRichTextBox.HyperlinkPattern));
            properties.Add(new PropertyValuePair("HyperlinkToolTipFormatString", this.radRichTextBox.HyperlinkToolTipFormatString));
            properties.Add(new PropertyValuePair("IsContextMenuEnabled", this.radRichTextBox.IsContextMenuEnabled));
            properties.Add(new PropertyValuePair("IsFocusable", this.radRichTextBox.IsFocusable));
            properties.Add(new PropertyValuePair("IsImageMiniToolBarEnabled", this.radRichTextBox.IsImageMiniToolBarEnabled));
            properties.Add(new PropertyValuePair("IsInHeaderFooterEditMode", this.radRichTextBox.IsInHeaderFooterEditMode));
            properties.Add(new PropertyValuePair("IsReadOnly", this.radRichTextBox.IsReadOnly));
            properties.Add(new PropertyValuePair("IsSelectionEnabled", this.radRichTextBox.IsSelectionEnabled));
            properties.Add(new PropertyValuePair("IsSelectionMiniToolBarEnabled", this.radRichTextBox.IsSelectionMiniToolBarEnabled));
            properties.Add(new PropertyValuePair("IsSpellCheckingEnabled", this.radRichTextBox.IsSpellCheckingEnabled));
            properties.Add(new PropertyValuePair("IsTrackChangesEnabled", this.radRichTextBox.IsTrackChangesEnabled));
            properties.Add(new PropertyValuePair("LayoutMode", this.radRichTextBox.LayoutMode));
            properties.Add(new PropertyValuePair("ScaleFactor", this.radRichTextBox.ScaleFactor));
            properties.Add(new PropertyValuePair("ScrollableHeight", this.radRichTextBox.ScrollableHeight));
            properties.Add(new PropertyValuePair("ScrollableWidth", this.radRichTextBox.ScrollableWidth));
            properties.Add(new PropertyValuePair("ShowComments", this.radRichTextBox.ShowComments));
            properties.Add(new PropertyValuePair("ShowFormattingSymbols", this.radRichTextBox.ShowFormattingSymbols));
            properties.Add(new PropertyValuePair("ShowMergeFieldsHighlight", this.radRichTextBox.ShowMergeFieldsHighlight));
            properties.Add(new PropertyValuePair("VerticalOffset", this.radRichTextBox.VerticalOffset));
            properties.Add(new PropertyValuePair("VerticalScrollBarVisibility", this.radRichTextBox.VerticalScrollBarVisibility));
            properties.Add(new PropertyValuePair("ViewportHeight", this.radRichTextBox.ViewportHeight));
            properties.Add(new PropertyValuePair("ViewportWidth", this.radRichTextBox.ViewportWidth));
            // The string format is whatever Serialize produces for the collected pairs. Clients
            // that parse the item status depend on the names used above.
            return properties.Serialize();
        }
    }
}
