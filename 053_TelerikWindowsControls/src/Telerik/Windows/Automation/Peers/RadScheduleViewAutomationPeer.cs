/*
 * Exposes the schedule view to UI Automation with selection, multiple-view and scroll patterns.
 * The constructor builds optional child peers for the navigation header, the appointments area and
 * the time ruler once and keeps them in fields. GetChildrenCore lists those peers in that order,
 * followed by a peer for each appointment container. Scroll state is read by casting the owner to
 * IScrollingInfo, and scroll requests change the owner's HorizontalOffset and VerticalOffset.
 * Views map to indexes into ViewDefinitions, with ActiveViewDefinitionIndex as the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows;
using System.Windows.Automation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Automation.Peers
{
    public class RadScheduleViewAutomationPeer : AutomationPeerBase<RadScheduleView>, ISelectionProvider, IMultipleViewProvider, IScrollProvider
    { 
        /// <summary>
        /// Each optional part gets a peer only when it is passed in. A null argument leaves its
        /// field null, and GetChildrenCore then skips it.
        /// </summary>
        public RadScheduleViewAutomationPeer(RadScheduleView owner, FrameworkElement scheduleViewHeader = null,
            AppointmentsPanel appointmentsPanel = null, TimeRulerPanel timeRuler = null) 
            : base(owner)
        {
            if (scheduleViewHeader != null)
            {
                this.headerPeer = new SimpleGroupAutomationPeer(scheduleViewHeader)
                {
                    AutomationControlType = AutomationControlType.Header,
                    LocalizedControlType = "navigation header"
                };
            }

            if (appointmentsPanel != null)
            {
                // The appointments area gets the panel's own peer through CreatePeerForElement.
                // The header and time ruler are instead wrapped in SimpleGroupAutomationPeer with
                // a fixed control type and fixed names.
                this.calendarPeer = UIElementAutomationPeer.CreatePeerForElement(appointmentsPanel);
            }

            if (timeRuler != null)
            {
                this.timeRulerAutomationPeer = new SimpleGroupAutomationPeer(timeRuler)
                {
                    AutomationControlType = AutomationControlType.Custom,
                    ClassName = "time ruler panel",
                    LocalizedControlType = "time ruler panel",
                    Name = "time ruler panel"
                };
            }
        }

        #region ISelectionProvider

        /// <summary>
        /// Several appointments may be selected at once, and an empty selection is allowed.
        /// </summary>
        public bool CanSelectMultiple
        {
            get
            {
                return true;
            } 
        }
        public bool IsSelectionRequired
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region IMultipleViewProvider
        /// <summary>
        /// The current view id is the active index into ViewDefinitions, matching the ids that
        /// GetSupportedViews returns.
        /// </summary>
        public int CurrentView
        {
            get
            {
                return this.CurrentOwner.ActiveViewDefinitionIndex;
            }
        }

        #endregion

        #region IScrollProvider
        /// <summary>
        /// Gives the offset as a percentage of the scrollable range. Example: extent 1000, viewport
        /// 200 and offset 400 give 400 * 100 / 800 = 50. The scrollable check keeps the divisor
        /// positive. When the axis is not scrollable the result is -1, the same value
        /// SetScrollPercent treats as leaving the axis alone.
        /// </summary>
        public double HorizontalScrollPercent
        {
            get
            {
                if (this.HorizontallyScrollable)
                {
                    return this.ScrollingInfo.HorizontalOffset * 100.0 / (this.ScrollingInfo.ExtentWidth - this.ScrollingInfo.ViewportWidth);
                }

                return -1.0;
            }
        }
        /// <summary>
        /// Gives the visible share of the content, capped at 100. A viewport of 200 over an extent
        /// of 1000 gives 20. A zero extent gives 100 instead of dividing by zero.
        /// </summary>
        public double HorizontalViewSize
        {
            get
            {
                if (!DoubleUtil.IsZero(this.ScrollingInfo.ExtentWidth))
                {
                    return Math.Min(100.0, this.ScrollingInfo.ViewportWidth * 100.0 / this.ScrollingInfo.ExtentWidth);
                }

                return 100.0;
            }
        }
        /// <summary>
        /// An axis is scrollable only when its extent exceeds its viewport, compared with
        /// DoubleUtil rather than a raw greater-than.
        /// </summary>
        public bool HorizontallyScrollable
        {
            get
            {
                return DoubleUtil.GreaterThan(this.ScrollingInfo.ExtentWidth, this.ScrollingInfo.ViewportWidth);
            }
        }
        /// <summary>
        /// Same formula as the horizontal percent, using heights; -1 when the content fits.
        /// </summary>
        public double VerticalScrollPercent
        {
            get
            {
                if (this.VerticallyScrollable)
                {
                    return this.ScrollingInfo.VerticalOffset * 100.0 / (this.ScrollingInfo.ExtentHeight - this.ScrollingInfo.ViewportHeight);
                }

                return -1.0;
            }
        }
        public double VerticalViewSize
        {
            get
            {
                if (!DoubleUtil.IsZero(this.ScrollingInfo.ExtentHeight))
                {
                    return Math.Min(100.0, this.ScrollingInfo.ViewportHeight * 100.0 / this.ScrollingInfo.ExtentHeight);
                }

                return 100.0;
            }
        }
        public bool VerticallyScrollable
        {
            get
            {
                return DoubleUtil.GreaterThan(this.ScrollingInfo.ExtentHeight, this.ScrollingInfo.ViewportHeight);
            }

        } 
        #endregion


        /// <summary>
        /// Casts the owner on every access, so the scroll properties depend on the owner
        /// implementing IScrollingInfo.
        /// </summary>
        private IScrollingInfo ScrollingInfo
        {
            get
            {
                return (IScrollingInfo)this.Owner;
            }
        }

        private IScrollingSettings ScrollingSettings
        {
            get
            {
                return (IScrollingSettings)this.Owner;
            }
        }


        /// <summary>
        /// The three implemented patterns are answered by this peer; anything else goes to the base
        /// class.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.MultipleView || patternInterface == PatternInterface.Selection ||
                patternInterface == PatternInterface.Scroll)
            {
                return this;
            }
            return base.GetPattern(patternInterface);
        }

        #region ISelectionProvider

        /// <summary>
        /// Each selected appointment can map to several displayed appointment items, and all of
        /// them are flattened into one array of providers.
        /// </summary>
        public IRawElementProviderSimple[] GetSelection()
        {
            var selectedApps= this.CurrentOwner.SelectedAppointments.Cast<IAppointment>()
                .SelectMany(iAppointment => CurrentOwner.GetDisplayedAppointmentItemsForAppointment(iAppointment)); 

            return GenerateIRawElementProviderSimple(selectedApps);

        }
        #endregion

        #region IMultipleViewProvider
        /// <summary>
        /// View ids are the positions in ViewDefinitions, so three definitions give 0, 1 and 2.
        /// </summary>
        public int[] GetSupportedViews()
        {
            return Enumerable.Range(0, this.CurrentOwner.ViewDefinitions.Count).ToArray();
        }
        public string GetViewName(int viewId)
        {
            // Ids at or beyond the count yield an empty name. A known id is named by the
            // definition's ToString.
            if (viewId < this.CurrentOwner.ViewDefinitions.Count)
            {
                return this.CurrentOwner.ViewDefinitions[viewId].ToString();
            }

            return string.Empty;
        }
        public void SetCurrentView(int viewId)
        {
            // Ids at or beyond the count are ignored, and the active view stays as it was.
            if (viewId < this.CurrentOwner.ViewDefinitions.Count)
            {
                this.CurrentOwner.ActiveViewDefinitionIndex = viewId;
            }
        }

        #endregion


        #region IScrollProvider

        /// <summary>
        /// Validates before moving anything. A disabled control throws ElementNotEnabledException,
        /// and asking to move an axis that cannot scroll throws InvalidOperationException. In
        /// either case nothing changes. Only large steps move an axis, by one viewport on that
        /// axis: with a viewport width of 200, LargeIncrement adds 200 to HorizontalOffset. Small
        /// steps and NoAmount leave the axis as it is.
        /// </summary>
        public void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
            if (!this.IsEnabled())
            {
                throw new System.Windows.Automation.ElementNotEnabledException();
            }

            bool scrollsHorizontally = !(horizontalAmount == ScrollAmount.NoAmount);
            bool scrollsVertically = !(verticalAmount == ScrollAmount.NoAmount);

            if (scrollsHorizontally && !this.HorizontallyScrollable)
            {
                throw new InvalidOperationException("UIA_OperationCannotBePerformed");
            }
            if (scrollsVertically && !this.VerticallyScrollable)
            {
                throw new InvalidOperationException("UIA_OperationCannotBePerformed");
            }

            switch (horizontalAmount)
            {
                case System.Windows.Automation.ScrollAmount.SmallDecrement:
                case System.Windows.Automation.ScrollAmount.NoAmount:
                case System.Windows.Automation.ScrollAmount.SmallIncrement:
                    {
                        break;
                    }
                case System.Windows.Automation.ScrollAmount.LargeDecrement:
                    {
                        this.CurrentOwner.HorizontalOffset -= this.ScrollingInfo.ViewportWidth;
                        break;
                    }
                case System.Windows.Automation.ScrollAmount.LargeIncrement:
                    {
                        this.CurrentOwner.HorizontalOffset += this.ScrollingInfo.ViewportWidth;
                        break;
                    }
                // An unrecognized horizontal amount ends the call before the vertical amount is
                // applied.
                default:
                    {
                        return;
                    }
            }

            switch (verticalAmount)
            {
                case System.Windows.Automation.ScrollAmount.SmallDecrement:
                case System.Windows.Automation.ScrollAmount.NoAmount:
                case System.Windows.Automation.ScrollAmount.SmallIncrement:
                    {
                        return;
                    }
                case System.Windows.Automation.ScrollAmount.LargeDecrement:
                    {
                        this.CurrentOwner.VerticalOffset -= this.ScrollingInfo.ViewportHeight;
                        break;
                    }
                case System.Windows.Automation.ScrollAmount.LargeIncrement:
                    {
                        this.CurrentOwner.VerticalOffset += this.ScrollingInfo.ViewportHeight;
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Uses the same checks as Scroll: -1 means leave this axis alone, and any other value on
        /// an axis that cannot scroll throws. The new offset is the percent of the scrollable
        /// range. For example, extent 1000, viewport 200 and a percent of 25 give 800 * 25 * 0.01 =
        /// 200.
        /// </summary>
        public void SetScrollPercent(double horizontalPercent, double verticalPercent)
        {
            if (!this.IsEnabled())
            {
                throw new System.Windows.Automation.ElementNotEnabledException();
            }

            if (horizontalPercent != -1.0 && !this.HorizontallyScrollable)
            {
                throw new InvalidOperationException("UIA_OperationCannotBePerformed");
            }
            if (verticalPercent != -1.0 && !this.VerticallyScrollable)
            {
                throw new InvalidOperationException("UIA_OperationCannotBePerformed");
            }

            // Each offset changes only when its percent is within 0 to 100, so -1 leaves that axis
            // alone while the other moves.
            if ((horizontalPercent >= 0.0) && (horizontalPercent <= 100.0))
            {
                this.CurrentOwner.HorizontalOffset = (this.ScrollingInfo.ExtentWidth - this.ScrollingInfo.ViewportWidth) * horizontalPercent * 0.01;
            }
            if ((verticalPercent >= 0.0) && (verticalPercent <= 100.0))
            {
                this.CurrentOwner.VerticalOffset = (this.ScrollingInfo.ExtentHeight - this.ScrollingInfo.ViewportHeight) * verticalPercent * 0.01;
            }
        }
        #endregion





        /// <summary>
        /// The order is fixed: header, appointments area, time ruler, then one peer per appointment
        /// container. The container peers are looked up or created on each call.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            IEnumerable<AutomationPeer> peers = Enumerable.Empty<AutomationPeer>();

            if (this.headerPeer!= null)
            {
                peers = peers.Append(this.headerPeer);
            }
            if (this.calendarPeer != null)
            {
                peers = peers.Append(this.calendarPeer);
            }
            if (this.timeRulerAutomationPeer != null)
            {
                peers = peers.Append(this.timeRulerAutomationPeer);
            }
            peers = peers.Append(this.CurrentOwner.GetAllAppointmentContainers().Select(a => UIElementAutomationPeer.CreatePeerForElement(a)));
            return peers.ToList();
        }
        

        protected override string GetLocalizedControlTypeCore()
        {
            return "schedule view";
        }

        /// <summary>
        /// Follows the owner's EffectiveOrientation; any value other than Horizontal reports
        /// Vertical.
        /// </summary>
        protected override AutomationOrientation GetOrientationCore()
        {
            if (this.CurrentOwner.EffectiveOrientation == System.Windows.Controls.Orientation.Horizontal)
            {
                return AutomationOrientation.Horizontal;
            }
            return AutomationOrientation.Vertical;
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Built once in the constructor and reused by every GetChildrenCore call.
        /// </summary>
        private AutomationPeer headerPeer;
        private AutomationPeer calendarPeer;
        private AutomationPeer timeRulerAutomationPeer;
    } 
}
