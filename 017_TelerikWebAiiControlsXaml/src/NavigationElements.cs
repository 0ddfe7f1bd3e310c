/*
 * Wraps the navigation visuals found under a given element. NavigationHeader finds a StackPanel
 * and exposes it as a NavigationPanel; it keeps one wrapper and points it at whatever StackPanel
 * is found on each read. It also exposes the view-mode list box and that list box's items.
 * NavigationPanel picks its buttons and header text by their position among the descendants it
 * finds. Its navigate methods click a button, wait for motion to stop and then refresh. Apart from
 * that one wrapper nothing is cached, so each lookup property searches the visual tree again
 * whenever it is read.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a NavigationPanel control.
    /// </summary>
    public class NavigationPanel : INavigationPanel
    {
        private FrameworkElement element;

        #region Properties

        public NavigationPanel(FrameworkElement element)
        {
            this.Element = element;
        }

        public FrameworkElement Element
        {
            get
            {
                return element;
            }

            set
            {
                element = value;
            }
        }
        
        public IRadDatePicker NavigationDatePicker
        {
            get { return this.Element.Find.ByName<RadDatePicker>("PART_NavigationPicker"); }
        }

        public String DateHeaderText
        {
            get
            {
                // Takes the second TextBlock in search order, so the layout must contain at least
                // two TextBlocks.
                return this.Element.Find.AllByType<TextBlock>()[1].Text;
            }
        }

        public IRadButton ForwardButton
        {
            get
            {
                // The forward button is the second RadButton in search order, and BackButton is
                // the first, so the two depend on that order.
                return this.Element.Find.AllByType<RadButton>()[1];
            }
        }

        public IRadButton BackButton
        {
            get
            {
                return this.Element.Find.AllByType<RadButton>()[0];
            }
        }
        #endregion

        /// <summary>
        /// Navigates forward through the calendar.
        /// </summary>
        public void NavigateForward()
        {
            this.ForwardButton.User.Click();
            // Waiting for motion to stop, then refreshing, lets later reads such as DateHeaderText
            // see the new view rather than the old one.
            this.Element.Wait.ForNoMotion(500);
            this.Element.Refresh();
        }

        /// <summary>
        /// Navigates back through the calendar.
        /// </summary>
        public void NavigateBack()
        {
            this.BackButton.User.Click();
            this.Element.Wait.ForNoMotion(500);
            this.Element.Refresh();
        }
    }

    /// <summary>
    /// Class that represends a NavigationHeader control.
    /// </summary>
    public class NavigationHeader : INavigationHeader
    {
        private FrameworkElement element;
        private INavigationPanel navigationPanel;

        public NavigationHeader(FrameworkElement element)
        {
            this.Element = element;
        }

        public FrameworkElement Element
        {
            get
            {
                return element;
            }

            set
            {
                element = value;
            }
        }

        #region Properties
        /// <summary>
        /// Gets the Navigation panel element.
        /// </summary>
        public INavigationPanel NavigationPanel
        {
            get
            {
                // The StackPanel is searched for again on every read, so a rebuilt header yields
                // its new panel.
                FrameworkElement item = this.Element.Find.ByType<StackPanel>();
                if (navigationPanel != null)
                {
                    // Compares by reference. On a mismatch the existing wrapper is repointed, so
                    // callers that already hold it follow the new element.
                    if (item != navigationPanel.Element)
                    {
                        navigationPanel.Element = item;
                    }
                    return navigationPanel;
                }
                else
                {
                    // The wrapper is created only on the first read and then reused.
                    navigationPanel = new NavigationPanel(item);
                    return navigationPanel;
                }                                       
            }
        }

        /// <summary>
        /// Gets the ViewButtonsListBox element.
        /// </summary>
        public IListBox ViewButtonsListBox
        {
            get
            {
                return this.Element.Find.ByName<IListBox>("ViewModeSelection");
            }
        }

        /// <summary>
        /// Gets the ViewButtons list.
        /// </summary>
        public IList<IListBoxItem> ViewButtons
        {
            get
            {
               // Items are found by type name under the view-mode list box, and a fresh list is
               // built on each read.
               IList<FrameworkElement> items = this.ViewButtonsListBox.Find.AllByType("ListBoxItem");
               List<IListBoxItem> viewButtons = new List<IListBoxItem>();
               foreach (FrameworkElement item in items)
               {
                   // CastAs exposes each generic element found through the IListBoxItem interface.
                   viewButtons.Add(item.CastAs<IListBoxItem>());
               }
               return viewButtons;                
            }
        }
        #endregion
    }
}
