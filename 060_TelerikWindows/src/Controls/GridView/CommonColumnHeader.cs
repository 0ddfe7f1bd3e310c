using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents a UI element, which is contained in the <see cref="CommonHeaderPresenter"/> panel.
    /// </summary>
    public class CommonColumnHeader : GridViewCellBase, IExportableElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonColumnHeader"/> class.
        /// </summary>
        public CommonColumnHeader()
        {
            // Group headers are not tab stops, so keyboard navigation skips them.
            this.IsTabStop = false;
        }

        static CommonColumnHeader()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CommonColumnHeader), new FrameworkPropertyMetadata(typeof(CommonColumnHeader)));
        }

        /// <summary>
        /// Invoked when the <see cref="T:System.Windows.Controls.Control"/> is initialized. The default implementation sets the default style key.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(CommonColumnHeader));
        }

        /// <summary>
        /// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass instances that expose UI automation information for <see cref="T:System.Windows.Controls.Control"/> objects.
        /// </summary>
        /// <returns>
        /// The class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass instances that expose UI automation information for <see cref="T:System.Windows.Controls.Control"/> objects.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Off gives no peer, Basic the base peer, and every other mode the full header peer.
            switch (AutomationManager.AutomationMode)
            {
                case Automation.Peers.AutomationMode.Off:
                    return null;
                case Automation.Peers.AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new CommonColumnHeaderAutomationPeer(this);
            }
        }

        /// <summary>
        /// Gets the width of the exported element.
        /// </summary>
        /// <value></value>
        public double ExportedElementWidth
        {
            get
            {
                return this.ActualWidth;
            }
        }

        /// <summary>
        /// Gets the column span of the exported element.
        /// </summary>
        /// <value></value>
        public int ExportedElementColumnSpan
        {
            get
            {
                // The export span follows the Grid column span set by the host panel.
                return Grid.GetColumnSpan(this);
            }
        }

        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a Microsoft.Windows.Controls.Primitives.GroupItem
        /// derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Clip is read before the base arrange so the content can be shifted past the clipped
            // part.
            var contentPresenter = this.ChildrenOfType<ContentPresenter>().FirstOrDefault();
            var hasClip = this.Clip != null && !this.Clip.IsEmpty();

            var result = base.ArrangeOverride(finalSize);

            if (contentPresenter != null)
            {
                if (hasClip)
                {
                    Size layoutSize;
                    // When clipped, the content is placed from the clip's left edge with the width
                    // that remains, keeping a partly hidden header's text visible; for example
                    // width 200 and clip left 50 give content at 50 with width 150.
                    if (finalSize.Width - this.Clip.Bounds.Left > 0)
                    {
                        layoutSize = new Size(finalSize.Width - this.Clip.Bounds.Left, finalSize.Height);
                        contentPresenter.Arrange(new Rect(this.Clip.Bounds.Left, 0, layoutSize.Width, layoutSize.Height));
                        return result;
                    }
                }

                // Without a clip, or when the clip's left edge reaches the full width, the content
                // fills the whole header.
                contentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            }

            return result;
        }
        internal int RowIndex { get; set; }

        internal int ColumnIndex { get; set; }

        /// <summary> Gets or sets the column group to which this header belongs. </summary>
        internal GridViewColumnGroup ColumnGroup { get; set; }
    }
}
