using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{    
    /// <summary>
    /// Wraps an auto-hide strip. Panes are found in the tab strip panel, and the sliding popup is
    /// looked up on every access rather than cached.
    /// </summary>
    public class AutoHideArea : RadTabControl, IAutoHideArea
    {
        private IList<IRadPane> panes;

        /// <summary>
        /// Gets a list of the panes hosted withing the auto hide area.
        /// </summary>        
        public IList<IRadPane> Panes
        {
            // Cached on first read and kept until AssignReference. If the tab strip panel is
            // missing, the result is an empty list that stays cached.
            get
            {
                if (panes == null)
                {
                    panes = new List<IRadPane>();

                    FrameworkElement tabStripPanelPane = TabStripPanelAutoHideArea;
                    if (null != tabStripPanelPane)
                    {
                        foreach (FrameworkElement pane in tabStripPanelPane.Find.AllByType<RadPane>())
                        {
                            panes.Add(pane.CastAs<IRadPane>());
                        }
                    }
                }
                return panes;
            }
        }

        /// <summary>
        /// Reports false when no popup element exists at all, as well as when one exists but is
        /// closed.
        /// </summary>
        public bool IsPopupOpen
        {
            get
            {
                return (null != PanePopup && PanePopup.IsOpen) ? true : false;
            }
        }

        /// <summary>
        /// Returns the pane header in the popup, or null if the popup is not open.
        /// </summary>        
        public PaneHeader PopupHeader
        {
            get
            {
                Popup popup = PanePopup;
                if (null != popup && popup.IsOpen)
                {
                    return popup.Find.ByName<PaneHeader>("HeaderElement");
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the header command button in the popup, or null if the popup is not open.
        /// </summary>        
        public RadToggleButton HeaderCommandsButton
        {
            get
            {
                PaneHeader header = PopupHeader;
                return null == header ? null : header.HeaderCommandsButton;
            }
        }

        /// <summary>
        /// Returns the header title in the popup, or null if the popup is not open.
        /// </summary>        
        public string HeaderTitle
        {
            get
            {
                PaneHeader header = PopupHeader;
                return null == header ? null : header.Title;
            }
        }

        /// <summary>
        /// Returns the popup content element in the popup, or null if the popup is not open.
        /// </summary>        
        public ContentPresenter PopupContent
        {
            get
            {
                Popup popup = PanePopup;
                if (null != popup && popup.IsOpen)
                {
                    return popup.Find.ByName<ContentPresenter>("ContentElement");
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null unless the popup is open, like the other popup accessors.
        /// </summary>
        public RadGridResizer PopupResizer
        {
            get
            {
                Popup popup = PanePopup;

                if (null != popup && popup.IsOpen)
                {
                    return popup.Find.ByType<RadGridResizer>();
                }

                return null;
            }
        }

        protected FrameworkElement TabStripPanelAutoHideArea
        {
            get
            {
                return this.Find.ByName<Panel>("TabStripPanel");
            }
        }

        /// <summary>
        /// When several popups exist, the second one in search order is taken as the pane popup;
        /// with exactly one popup, that one is used. Any popups beyond the second are ignored.
        /// </summary>
        Popup PanePopup
        {
            get
            {
                IList<Popup> allPopups = this.Find.AllByType<Popup>();

                if (null == allPopups || allPopups.Count == 0)
                {
                    return null;
                }

                return allPopups.Count < 2 ? allPopups[0] : allPopups[1];
            }
        }

        /// <summary>
        /// A new element reference invalidates the cached pane list.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            panes = null;
        }

        /// <summary>
        /// Emulates a mouse hover over the targeted auto hide item. When the mouse hover completes, popup will be open and 
        /// any method which envolves work with the popup items can be called after an invocation of the HoverOver method.
        /// </summary>        
        public void HoverOverItem(int itemIndex)
        {
            if (Panes.Count <= itemIndex)
            {
                throw new ArgumentOutOfRangeException("The items in the hide area are '" + Panes.Count.ToString() + "'!");
            }

            // Hovering opens the popup. The 500 ms wait lets the slide animation settle before
            // callers touch popup content.
            Panes[itemIndex].User.HoverOver();

            WaitPopupAnimation(500);
        }

        /// <summary>
        /// Wait for the animation which is happening while the popup is being inflated/collapsed.
        /// </summary>        
        public void WaitPopupAnimation(int checkDuration)
        {
            PanePopup.Wait.ForNoMotion(checkDuration);
            this.Refresh();
        }

        /// <summary>
        /// Closes the pane within the popup. Throws if the popup is not open.
        /// </summary>        
        public void HeaderClose()
        {
            CheckPopupOpen();

            PopupHeader.Close();
            this.Refresh();
        }

        /// <summary>
        /// Pins the pane within the popup to its active position ('docks' it back to the RadDocking tree). 
        /// Invocation of the method when the pane is already docked is an errorneous flow.
        /// </summary>        
        public void HeaderPin()
        {
            CheckPopupOpen();

            PopupHeader.TogglePin();
            this.Refresh();
        }

        /// <summary>
        /// Guards the header actions, because PopupHeader returns null when the popup is closed.
        /// </summary>
        void CheckPopupOpen()
        {
            if (!IsPopupOpen)
            {
                throw new InvalidOperationException("Cannot get popup element -- the popup is not open!");
            }
        }
    }
}
