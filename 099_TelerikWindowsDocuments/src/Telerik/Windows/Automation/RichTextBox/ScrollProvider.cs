/*
 * Implements the UI Automation scroll pattern for RadRichTextBox. It turns percentages and scroll
 * amounts into ScrollToHorizontalOffset and ScrollToVerticalOffset calls on the editor. An axis
 * counts as scrollable only when its scroll bar visibility is not Disabled and the scrollable
 * extent exceeds the viewport; IsHorizontallyScrollable and IsVerticallyScrollable gate every
 * member. Both scrolling methods first require the peer to be enabled and reject any request for
 * an axis that cannot scroll. The read-only properties report -1 and 100 for an axis that cannot
 * scroll.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Automation.RichTextBox
{
    class ScrollProvider : IScrollProvider
    { 
        /// <summary>
        /// A small increment or decrement moves the offset by 16 units.
        /// </summary>
        const int SmallScrollStep = 16;

        readonly RadRichTextBox owner;
        readonly RadRichTextBoxAutomationPeer radRichTextBoxAutomationPeer;
    
        public ScrollProvider(RadRichTextBoxAutomationPeer radRichTextBoxAutomationPeer, RadRichTextBox owner)
        {
            this.radRichTextBoxAutomationPeer = radRichTextBoxAutomationPeer;
            this.owner = owner;
        }

        bool IScrollProvider.HorizontallyScrollable
        {
            get
            {
                return this.IsHorizontallyScrollable;
            }
        }

        void IScrollProvider.SetScrollPercent(double horizontalPercent, double verticalPercent)
        {
            if (!this.radRichTextBoxAutomationPeer.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
            // A value of -1.0 means leave that axis unchanged. The call is rejected as a whole if
            // either requested axis cannot scroll, so no partial move happens in that case.
            if ((horizontalPercent != -1.0 && !this.IsHorizontallyScrollable) ||
                (verticalPercent != -1.0 && !this.IsVerticallyScrollable))
            {
                throw new InvalidOperationException("Operation cannot be performed.");
            }
            if (horizontalPercent != -1.0)
            {
                // The range is checked per axis. An out-of-range horizontal value throws before
                // anything moves, but an out-of-range vertical value throws only after the
                // horizontal offset has already been set.
                Guard.ThrowExceptionIfNotInRange(0, 100, horizontalPercent, "horizontalPercent");
                // Example: with ScrollableWidth 1000, ViewportWidth 400 and 50 percent, the offset
                // is (1000 - 400) * 50 * 0.01 = 300.
                owner.ScrollToHorizontalOffset((this.owner.ScrollableWidth - this.owner.ViewportWidth) * horizontalPercent * 0.01);
            }
            if (verticalPercent != -1.0)
            {
                Guard.ThrowExceptionIfNotInRange(0, 100, verticalPercent, "verticalPercent");
                owner.ScrollToVerticalOffset((this.owner.ScrollableHeight - this.owner.ViewportHeight) * verticalPercent * 0.01);
            }
        }

        double IScrollProvider.HorizontalScrollPercent
        {
            get
            {
                if (this.IsHorizontallyScrollable)
                {
                    // The percentage is taken from the scroll bar rather than the editor offsets.
                    // For example, Value 150 with Maximum 600 gives 150 * 100 / 600 = 25.
                    return this.owner.HorizontalScrollBar.Value * 100 / this.owner.HorizontalScrollBar.Maximum;
                }
                // -1 tells clients that the axis cannot scroll.
                return -1;
            }
        }

        double IScrollProvider.HorizontalViewSize
        {
            get
            {
                if (this.IsHorizontallyScrollable)
                {
                    // This is the share of the content width that is visible. For example, a
                    // viewport of 400 over a scrollable width of 1000 gives 40.
                    return this.owner.ViewportWidth * 100 / this.owner.ScrollableWidth;
                }
                // 100 means the whole width is visible when the axis cannot scroll.
                return 100.0;
            }
        }

        void IScrollProvider.Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
            if (!this.radRichTextBoxAutomationPeer.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
            if ((horizontalAmount != ScrollAmount.NoAmount && !this.IsHorizontallyScrollable) ||
                (verticalAmount != ScrollAmount.NoAmount && !this.IsVerticallyScrollable))
            {
                throw new InvalidOperationException("Operation cannot be performed.");
            }
            // The vertical axis is handled before the horizontal one. NoAmount matches no case and
            // leaves its axis untouched.
            switch (verticalAmount)
            {
                case ScrollAmount.LargeDecrement:
                    // Large steps move by one viewport height from the scroll bar value. Small
                    // steps move SmallScrollStep units from VerticalOffset.
                    this.owner.ScrollToVerticalOffset(this.owner.VerticalScrollBar.Value - this.owner.ViewportHeight);
                    break;
                case ScrollAmount.LargeIncrement:
                    this.owner.ScrollToVerticalOffset(this.owner.VerticalScrollBar.Value + this.owner.ViewportHeight);
                    break;
                case ScrollAmount.SmallDecrement:
                    this.owner.ScrollToVerticalOffset(this.owner.VerticalOffset - SmallScrollStep);
                    break;
                case ScrollAmount.SmallIncrement:
                    this.owner.ScrollToVerticalOffset(this.owner.VerticalOffset + SmallScrollStep);
                    break;
            }
            switch (horizontalAmount)
            {
                case ScrollAmount.LargeDecrement:
                    // This mirrors the vertical cases using the viewport width and the horizontal
                    // scroll bar.
                    this.owner.ScrollToHorizontalOffset(this.owner.HorizontalScrollBar.Value - this.owner.ViewportWidth);
                    break;
                case ScrollAmount.LargeIncrement:
                    this.owner.ScrollToHorizontalOffset(this.owner.HorizontalScrollBar.Value + this.owner.ViewportWidth);
                    break;
                case ScrollAmount.SmallDecrement:
                    this.owner.ScrollToHorizontalOffset(this.owner.HorizontalOffset - SmallScrollStep);
                    break;
                case ScrollAmount.SmallIncrement:
                    this.owner.ScrollToHorizontalOffset(this.owner.HorizontalOffset + SmallScrollStep);
                    break;
            }
        }

        double IScrollProvider.VerticalScrollPercent
        {
            get
            {
                if (this.IsVerticallyScrollable)
                {
                    return this.owner.VerticalScrollBar.Value * 100 / this.owner.VerticalScrollBar.Maximum;
                }
                return -1;
            }
        }

        double IScrollProvider.VerticalViewSize
        {
            get
            {
                if (this.IsVerticallyScrollable)
                {
                    return this.owner.ViewportHeight * 100 / this.owner.ScrollableHeight;
                }
                return 100.0;
            }
        }

        bool IScrollProvider.VerticallyScrollable
        {
            get
            {
                return this.IsVerticallyScrollable;
            }
        }

        private bool IsVerticallyScrollable
        {
            get
            {
                // Both conditions must hold. Auto, Hidden and Visible still allow scrolling
                // whenever the content is taller than the viewport.
                return (this.owner.VerticalScrollBarVisibility != System.Windows.Controls.ScrollBarVisibility.Disabled) &&
                       (this.owner.ScrollableHeight > this.owner.ViewportHeight);
            }
        }

        private bool IsHorizontallyScrollable
        {
            get
            {
                return (this.owner.HorizontalScrollBarVisibility != System.Windows.Controls.ScrollBarVisibility.Disabled) &&
                       (this.owner.ScrollableWidth > this.owner.ViewportWidth);
            }
        }
        
    }
}
