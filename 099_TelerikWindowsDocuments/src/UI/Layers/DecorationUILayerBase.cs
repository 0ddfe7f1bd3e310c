using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// A layer that draws decorations (underlines, highlights, borders, separators...) on a canvas over the
    /// document. Each update of the view port clears the decorations and lets the layer add them again for
    /// what is in view; the layer follows the document of the presenter it is shown in.
    /// </summary>
    public abstract class DecorationUILayerBase : IUILayer
    {
        private readonly Canvas container;

        private RadDocument document;

        protected DecorationUILayerBase()
        {
            this.container = new Canvas();
            // Decorations do not take the mouse unless a layer asks for it.
            this.container.IsHitTestVisible = false;
            this.container.Tag = this;
            if (!string.IsNullOrEmpty(this.Name))
            {
                //used for UI testing
                AutomationProperties.SetAutomationId(this.container, this.Name);
            }
        }

        public abstract string Name { get; }

        public bool IsHitTestVisible
        {
            get
            {
                return this.container.IsHitTestVisible;
            }
            set
            {
                this.container.IsHitTestVisible = value;
            }
        }

        public virtual bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return false;
            }
        }

        public virtual bool ShouldClip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The document the decorations are drawn for: the document of the presenter's owner at the last update.
        /// </summary>
        protected RadDocument Document
        {
            get
            {
                return this.document;
            }
        }

        /// <summary>
        /// The context of the last update, to draw again with (for example when the caret moves).
        /// </summary>
        protected UILayerUpdateContext LastUpdateContext { get; private set; }

        protected Panel Container
        {
            get
            {
                return this.container;
            }
        }

        public UIElement GetLayerUIElement()
        {
            return this.container;
        }

        public void UpdateViewPort(UILayerUpdateContext context)
        {
            if (context == null)
            {
                return;
            }

            this.LastUpdateContext = context;
            RadDocument newDocument = context.Presenter != null && context.Presenter.Owner != null ? context.Presenter.Owner.Document : null;
            if (newDocument != this.document)
            {
                this.OnDocumentChanging();
                this.document = newDocument;
                this.OnDocumentChanged();
            }

            this.Clear();
            if (double.IsInfinity(context.ViewPort.Width) || double.IsInfinity(context.ViewPort.Height))
            {
                return;
            }

            this.UpdateUIViewPortOverride(context);
        }

        /// <summary>
        /// Adds the decorations for what the context shows.
        /// </summary>
        public abstract void UpdateUIViewPortOverride(UILayerUpdateContext context);

        /// <summary>
        /// Decorations are placed on the canvas by their Canvas.Left and Canvas.Top, so there is nothing to arrange.
        /// </summary>
        public virtual void ArrangeChildren()
        {
        }

        public virtual void ClearChildren()
        {
            this.Clear();
        }

        public virtual void DoOnPresentationChanged()
        {
        }

        /// <summary>
        /// Removes the decorations.
        /// </summary>
        protected virtual void Clear()
        {
            this.container.Children.Clear();
        }

        protected void AddDecorationElement(UIElement element)
        {
            this.container.Children.Add(element);
        }

        protected virtual void OnDocumentChanging()
        {
        }

        protected virtual void OnDocumentChanged()
        {
        }
    }
}
