/*
 * Gives link annotations click behavior. Pressing shades the link's border with a translucent
 * black fill, and releasing runs the link's action or, if it has none, navigates to its
 * destination. Losing mouse capture resets the fill to transparent.
 */
using System;
using Windows.UI;
using Microsoft.UI.Xaml.Media;
using SynoNia.Xaml.Controls.PdfViewer.Actions;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Actions;
using Telerik.Windows.Documents.Fixed.Model.Annotations;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    internal class LinkUIProvider : AnnotationUIProvider<Link>
    {
        /// <summary>
        /// Alpha 50 out of 255 over black, about 20% opacity.
        /// </summary>
        private readonly Color mouseClickFillColor = Color.FromArgb((byte)50, (byte)0, (byte)0, (byte)0);

        public LinkUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<Link> annot)
            : base(context, annot)
        {
        }

        public override void DoOnMouseLeftButtonDown()
        {
            // The base call runs first, so the mouse-down appearance is redrawn before the border
            // fill is set.
            base.DoOnMouseLeftButtonDown();

            if (this.BorderUI != null)
            {
                SolidColorBrush mouseClickFillBrush = new SolidColorBrush(this.mouseClickFillColor);
                this.BorderUI.Fill = mouseClickFillBrush;
            }
        }

        public override void DoOnMouseLeftButtonUp()
        {
            base.DoOnMouseLeftButtonUp();

            // The action takes precedence and the destination is used only when no action is set.
            // A link with neither does nothing on release.
            if (this.Annotation.Action != null)
            {
                ActionsManager.Execute(this.Context.Presenter, this.Annotation.Action);
            }
            else if (this.Annotation.Destination != null)
            {
                FixedDocumentViewer viewer = this.Context.Presenter.Owner;

                this.Context.Presenter.GoToDestination(this.Annotation.Destination);
            }
        }

        public override void DoOnLostMouseCapture()
        {
            base.DoOnLostMouseCapture();

            if (this.BorderUI != null)
            {
                this.BorderUI.Fill = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }
        }
    }
}
