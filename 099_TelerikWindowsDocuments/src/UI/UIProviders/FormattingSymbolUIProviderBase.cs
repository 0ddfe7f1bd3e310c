using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.Layers;

namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// Base for providers that draw formatting symbols for a single layout box, invalidated by
    /// change events from the span and paragraph that box belongs to.
    /// </summary>
    public abstract class FormattingSymbolUIProviderBase : IUIProvider
    {
        private Span associatedSpan;
        private Paragraph associatedParagraph;

        #region Public members

        /// <summary>
        /// Gets the <see cref="FormattingSymbolLayoutBox"/> associated with this instance.
        /// </summary>
        public FormattingSymbolLayoutBox FormattingSymbolBox { get; protected set; }

        /// <summary>
        /// Gets the update context of the currently executing update layer pass.
        /// </summary>
        public UILayerUpdateContext CurrentUpdateContext { get; protected set; }

        public abstract System.Collections.Generic.IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context);

        public abstract void Arrange(UILayerUpdateContext uILayerUpdateContext);

        public abstract void ReleaseElements();

        public IUILayer ContainingLayer
        {
            /* it is never connected with any container */
            get;
            set;
        }

        /// <summary>
        /// Gets the bounding rectangle area coordinates the formatting symbol.
        /// </summary>
        public RectangleF BoundingRectangle
        {
            get
            {
                return this.FormattingSymbolBox.ControlBoundingRectangle;
            }
        }

        /// <summary>
        /// Gets a Boolean value indicating whether the IUIProvider is removed.
        /// </summary>
        public bool IsRemoved
        {
            get
            {
                return this.FormattingSymbolBox.IsRemoved;
            }
        }

        /// <summary>
        /// Gets a Boolean value indicating whether the IUIProvider is in an invalid state.
        /// </summary>
        public virtual bool IsInvalidated
        {
            get
            {
                return this.IsInvalidatedFlag;
            }
        }
        #endregion Public members

        #region Virtual members

        public virtual void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
        {
        }

        #endregion //Virtual members

        #region Protected members

        /// <summary>
        /// Gets or sets the associated <see cref="Span"/> with this instance.
        /// </summary>
        protected Span AssociatedSpan
        {
            get
            {
                return this.associatedSpan;
            }

            set
            {
                // Assigning the same span again does nothing, so a handler is never attached
                // twice.
                if (this.associatedSpan != value)
                {
                    if (this.associatedSpan != null)
                    {
                        this.associatedSpan.PropertyValueChanged -= this.AssociatedSpan_PropertyValueChanged;
                    }

                    this.associatedSpan = value;

                    if (this.associatedSpan != null)
                    {
                        this.associatedSpan.PropertyValueChanged += this.AssociatedSpan_PropertyValueChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the associatedParagraph associated with this instance.
        /// </summary>
        protected Paragraph AssociatedParagraph
        {
            get
            {
                return this.associatedParagraph;
            }

            set
            {
                if (this.associatedParagraph != value)
                {
                    if (this.associatedParagraph != null)
                    {
                        this.associatedParagraph.PropertyValueChanged -= this.associatedParagraph_PropertyValueChanged;
                    }

                    this.associatedParagraph = value;

                    if (this.associatedParagraph != null)
                    {
                        this.associatedParagraph.PropertyValueChanged += this.associatedParagraph_PropertyValueChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether  this instance
        /// has been invalidated.
        /// </summary>
        protected bool IsInvalidatedFlag { get; set; }

        #endregion

        #region Private members

        /// <summary>
        /// The event handler when the associated span value is chanded.
        /// </summary>
        private void AssociatedSpan_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
             this.IsInvalidatedFlag = true;
        }

        /// <summary>
        /// The event handler when the associated paragraph value is changed.
        /// </summary>
        private void associatedParagraph_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
            /* if there is a font size, color, family, stretch, weight or style change */
            if (args.PropertyDefinition.PropertyContainerType == typeof(SpanProperties) || 
                args.PropertyDefinition != null && args.PropertyDefinition == Paragraph.FlowDirectionProperty)
            {
                this.IsInvalidatedFlag = true;
            }
        }

        #endregion Private members
    }
}
