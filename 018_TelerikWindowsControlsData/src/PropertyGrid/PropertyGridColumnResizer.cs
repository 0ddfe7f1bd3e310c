/*
 * A templated control whose Thumb drag resizes the label column of the enclosing
 * PropertyGridPresenter. When the template is applied, the first Thumb in it is hooked to
 * DragDelta. The handler finds the presenter lazily and adds the horizontal drag change to the
 * presenter's LabelColumnWidth, never letting it go below zero. The control also supplies an
 * automation peer chosen by AutomationManager's mode.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq;


using Telerik.Windows.Automation.Peers;
using System.Windows.Automation;

namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    /// <summary>
    /// Represents a resizer between the Label and Editor columns of the <see cref="RadPropertyGrid"/>.
    /// </summary>
    public class PropertyGridColumnResizer : Control
    {
        /// <summary>
        /// Cached after the first successful lookup; a null result is looked up again on the next
        /// access.
        /// </summary>
        private PropertyGridPresenter parentPresenter;
        private string cachedAutomationId;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridColumnResizer"/> class.
        /// </summary>
        public PropertyGridColumnResizer()
        {
        }

        static PropertyGridColumnResizer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridColumnResizer), new FrameworkPropertyMetadata(typeof(PropertyGridColumnResizer)));
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(PropertyGridColumnResizer));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Only the first Thumb found is used. A template without a Thumb leaves the control
            // unable to resize.
            Thumb resizerThumb = this.ChildrenOfType<Thumb>().FirstOrDefault();
            if (resizerThumb != null)
            {
                resizerThumb.DragDelta += Thumb_DragDelta;
            }
        }

        private PropertyGridPresenter ParentPresenter
        {
            get
            {
                if (this.parentPresenter == null)
                {
                    // Walks up the visual tree, so the resizer must sit inside a
                    // PropertyGridPresenter for dragging to do anything.
                    this.parentPresenter = this.ParentOfType<PropertyGridPresenter>();
                }
                return this.parentPresenter;
            }
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.ParentPresenter != null)
            {
                // The result is built with the single-argument GridLength constructor, so it is
                // always a pixel width. For example, a width of 150 dragged by -200 gives max(0,
                // -50), which is 0.
                this.ParentPresenter.LabelColumnWidth = new GridLength(Math.Max(0, this.ParentPresenter.LabelColumnWidth.Value + e.HorizontalChange));
            }
        }

        private void AdjustLabelDelta(double delta, Grid grid)
        {
            if (grid != null && grid.ColumnDefinitions.Count >= 2)
            {
                ColumnDefinition toAdjust = null;
                if (grid.ColumnDefinitions.Count == 3)
                {
                    toAdjust = grid.ColumnDefinitions[1];
                }
                else if (grid.ColumnDefinitions.Count == 2)
                {
                    toAdjust = grid.ColumnDefinitions[0];
                }
                else
                {
                    return;
                }

                toAdjust.Width = new GridLength(Math.Max(0, toAdjust.Width.Value + delta));
            }
        }

        internal string CachedAutomationId
        {
            get
            {
                return this.cachedAutomationId;
            }
            set
            {
                this.cachedAutomationId = value;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The automation id is recorded each time a peer is requested, whichever mode applies.
            this.CachedAutomationId = AutomationProperties.GetAutomationId(this);

            // Disabled gives no peer, Basic gives the base control's peer, and Advanced or any
            // other value gives the custom resizer peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                case AutomationMode.Advanced:
                default:
                    return new PropertyGridColumnResizerAutomationPeer(this);
            }
        }
    }
}
