using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.Layers;


namespace Telerik.Windows.Documents.UI.UIProviders
{
    /// <summary>
    /// Represents the UI factory, which creates UI elements for <see cref="BackgroundLayoutBox"/> elements.
    /// </summary>
    public class BackgroundUIProvider : IUIProvider
    {
        public RectangleF BoundingRectangle
        {
            get
            {
                return this.LayoutBox.ControlBoundingRectangle;
            }
        }

        /// <summary>
        /// Gets the containing <see cref="IUILayer"/>.
        /// </summary>
        public IUILayer ContainingLayer
        {
            get;
            set;
        }

        public bool IsRemoved
        {
            get
            {
                return this.LayoutBox.IsRemoved;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the associated UI elements are invalidated.
        /// </summary>
        public bool IsInvalidated
        {
            get;
            protected set;            
        }

        /// <summary>
        /// Gets <see cref="LayoutBox"/> associated with this instance.
        /// </summary>
        public LayoutBox LayoutBox
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current UI layer update context.
        /// </summary>
        public UILayerUpdateContext CurrentUpdateContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the background UI.
        /// </summary>
        /// <value>The background UI.</value>
        public Rectangle BackgroundUI
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundUIProvider"/> class.
        /// </summary>
        /// <param name="layoutBox">The associated <see cref="LayoutBox"/>.</param>
        public BackgroundUIProvider(LayoutBox layoutBox)
        {
            this.LayoutBox = layoutBox;
            // Starts invalidated so the first layer update asks for UI before any element exists.
            this.IsInvalidated = true;
        }

        /// <summary>
        /// Gets the UI elements for the specified update context.
        /// </summary>
        /// <param name="context">The context.</param>
        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            this.CurrentUpdateContext = context;

            // The rectangle is created once and reused across updates until ReleaseElements
            // returns it to the pool.
            if (this.BackgroundUI == null)
            {
                this.BackgroundUI = this.CreateBackgorundUI();

                // Subscribing here rather than in the constructor keeps the handler paired with
                // the pooled element, so ReleaseElements can unsubscribe it.
                this.AttacheEvents();

                // A clone box stays invalidated after creation; a regular box is considered up to
                // date once its rectangle exists.
                this.IsInvalidated = this.LayoutBox.IsClone;
            }

            yield return this.BackgroundUI;
        }

        /// <summary>
        /// Creates the backgorund UI.
        /// </summary>
        private Rectangle CreateBackgorundUI()
        {
            // Pooled rectangles may carry state from earlier use, so fill, stroke and z-index are
            // all set again here.
            Rectangle backgroundUI = this.CurrentUpdateContext.ObjectPool.CreateObject<Rectangle>();
            // Z-order follows tree depth, so a paragraph background nested in a cell draws above
            // the cell and table fills.
            System.Windows.Controls.Panel.SetZIndex(backgroundUI, this.LayoutBox.TreeLevel);

            backgroundUI.Fill = new SolidColorBrush(this.GetBackgroundColor());
            backgroundUI.Stroke = null;
            backgroundUI.StrokeThickness = 0;

            return backgroundUI;
        }

        /// <summary>
        /// Gets the background color for the associated document element.
        /// </summary>
        private Color GetBackgroundColor()
        {
            Paragraph paragraph = this.LayoutBox.AssociatedDocumentElement as Paragraph;
            if (paragraph != null)
            {
                return paragraph.Background;
            }

            TableCell tableCell = this.LayoutBox.AssociatedDocumentElement as TableCell;
            if (tableCell != null)
            {
                return tableCell.Background;
            }

            Table table = this.LayoutBox.AssociatedDocumentElement as Table;
            if (table != null)
            {
                return table.Background;
            }

            // Only paragraphs, table cells and tables carry a background; any other element type
            // reaching this provider throws.
            throw new System.NotImplementedException("Unknown background element type: " + this.LayoutBox.AssociatedDocumentElement.GetType().Name);
        }

        /// <summary>
        /// Arranges the UI elements.
        /// </summary>
        public void Arrange(UILayerUpdateContext uILayerUpdateContext)
        {
            this.BackgroundUI.Width = (double)this.LayoutBox.ControlBoundingRectangle.Width;
            this.BackgroundUI.Height = (double)this.LayoutBox.ControlBoundingRectangle.Height;

            // Document coordinates are shifted by the view offset so the rectangle scrolls with
            // the content, e.g. Left 120 with ViewOffset.X 20 places it at 100.
            System.Windows.Controls.Canvas.SetLeft(this.BackgroundUI, (double)(this.LayoutBox.ControlBoundingRectangle.Left - uILayerUpdateContext.ViewOffset.X));
            System.Windows.Controls.Canvas.SetTop(this.BackgroundUI, (double)(this.LayoutBox.ControlBoundingRectangle.Top - uILayerUpdateContext.ViewOffset.Y));
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        public virtual void UpdateUI(UILayerUpdateContext uILayerUpdateContext)
        {
        }

        /// <summary>
        /// Releases the elements.
        /// </summary>
        public void ReleaseElements()
        {
            // Unsubscribing comes first so a property change cannot invalidate a provider whose
            // rectangle is already back in the pool.
            this.DettachEvents();

            this.CurrentUpdateContext.ObjectPool.ReleaseObject(this.BackgroundUI);
            this.BackgroundUI = null;
        }

        /// <summary>
        /// Attaches the events.
        /// </summary>
        private void AttacheEvents()
        {
            this.LayoutBox.AssociatedDocumentElement.PropertyValueChanged += this.AssociatedDocumentElement_PropertyValueChanged;
        }

        /// <summary>
        /// Detaches the events.
        /// </summary>
        private void DettachEvents()
        {
            this.LayoutBox.AssociatedDocumentElement.PropertyValueChanged -= this.AssociatedDocumentElement_PropertyValueChanged;
        }

        /// <summary>
        /// Handles the PropertyValueChanged event of the AssociatedDocumentElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="Telerik.Windows.Documents.Model.Styles.StylePropertyChangeEventArgs"/> instance containing the event data.</param>
        private void AssociatedDocumentElement_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
            // Only background changes mark the UI invalid; other property changes leave the
            // rectangle as it is.
            if (args.PropertyDefinition == Paragraph.BackgroundProperty || args.PropertyDefinition == TableCell.BackgroundProperty || args.PropertyDefinition == Table.BackgroundProperty)
            {
                this.IsInvalidated = true;
            }
        }
    }
}
