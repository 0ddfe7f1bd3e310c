namespace SynoNia.Automation.Peers
{
    using System;
    using Microsoft.UI.Xaml.Automation.Peers;
    using Microsoft.UI.Xaml.Automation.Provider;
    using SynoNia.Automation.Peers.FixedDocumentViewer;
    using SynoNia.Xaml.Controls.PdfViewer;

    /// <summary>
    /// Represents the automation peer of the <see cref="FixedDocumentViewerBase"/> control.
    /// </summary>
    public abstract class FixedDocumentViewerBaseAutomationPeer : FrameworkElementAutomationPeer
    {
        private readonly FixedDocumentViewerBase fixedDocumentViewer;
        private readonly ITextProvider textProvider;
        private readonly IValueProvider valueProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedDocumentViewerBaseAutomationPeer"/> class.
        /// </summary>
        public FixedDocumentViewerBaseAutomationPeer(FixedDocumentViewerBase owner) : base(owner)
        {
            this.fixedDocumentViewer = owner;
            // The providers are created once per peer and returned on every pattern request, so
            // clients see one stable object for each pattern.
            this.textProvider = new TextProvider(this, owner);
            this.valueProvider = new ValueProvider(owner);
        }

        /// <summary>
        /// Gets the ControlType for the element that is associated with this UI Automation peer.
        /// </summary>
        /// <returns>The <see cref="AutomationControlType.Document"/>.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as a document so screen readers treat the viewer as readable content rather
            // than a generic pane.
            return AutomationControlType.Document;
        }

        /// <summary>
        /// This class name is used by automation clients for visual structural navigation and debugging.
        /// </summary>
        /// <returns>The type name of owner.</returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// Obtains the pattern type that is associated with the specified PatternInterface.
        /// </summary>
        /// <param name="patternInterface">An enumeration value that specifies the pattern.</param>
        /// <returns>An object that supports the specified pattern, or null if unsupported.</returns>
        protected override Object GetPatternCore(PatternInterface patternInterface)
        {
            // Text and Value are served by this peer's own providers.
            if (patternInterface.Equals(PatternInterface.Text))
            {
                return this.textProvider;
            }
            else if (patternInterface.Equals(PatternInterface.Value))
            {
                return this.valueProvider;
            }
            else if (patternInterface.Equals(PatternInterface.Text2) || patternInterface.Equals(PatternInterface.TextEdit) || patternInterface.Equals(PatternInterface.TextChild) || patternInterface.Equals(PatternInterface.TextRange))
            {
                // The other text patterns are left to the framework's default handling instead of
                // to the providers here.
                return base.GetPatternCore(patternInterface);
            }

            // Any other pattern is reported as unsupported, including ones the base peer would
            // otherwise supply.
            return null;
        }
    }
}
