using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadTabItem.
    /// </summary>
    public class RadTabItem : ContentControl, IRadTabItem
    {
        #region Fields

        static AutomationProperty isSelectedProperty = new
            AutomationProperty("IsSelected", typeof(System.Boolean));

        static AutomationProperty isBreakProperty = new
            AutomationProperty("IsBreak", typeof(System.Boolean));

        static AutomationProperty isMouseOverProperty = new
            AutomationProperty("IsMouseOver", typeof(System.Boolean));

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RadTabItem()
        {
            // Intentionally empty - prevent compiler from exposing
            // parameterless constructor in derived classes.
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the text of the tab.
        /// </summary>
        public string ItemText
        {
            get
            {
                FrameworkElement header = HeaderContentPresenter;
                if (header == null)
                {
                    return String.Empty;
                }
                // An empty string is returned when there is no header element, matching the
                // behaviour of the panel bar item's HeaderText.
                return header.Text;
            }
        }

        /// <summary>
        /// Gets the absolute index of the tab.
        /// </summary>
        public int ItemIndex
        {
            get
            {
                // The value counts siblings with the same tag, so the index refers to the tabs in
                // the strip and ignores any other elements among them.
                return AbsoluteSiblingTagIndex;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tab is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetProperty(isSelectedProperty);
            }

            set
            {
                SetProperty(isSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsBreak property is set.
        /// </summary>
        public bool IsBreak
        {
            get
            {
                return (bool)GetProperty(isBreakProperty);
            }

            set
            {
                SetProperty(isBreakProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mouse is over the tab.
        /// </summary>
        public bool IsMouseOver
        {
            get
            {
                // This is read-only here, and hovering is not available on this type.
                return (bool)GetProperty(isMouseOverProperty);
            }
        }

        /// <summary>
        /// Gets the ContentPresenter containing the header information.
        /// </summary>
        public FrameworkElement HeaderContentPresenter
        {
            get
            {
                return Find.ByName("HeaderElement");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clicks the tab item.
        /// </summary>
        public virtual void Click()
        {
            // Selecting a tab changes state held by the parent, such as SelectedIndex, so the
            // parent is refreshed instead of this item.
            User.Click();
            RefreshParent();
        }

        /// <summary>
        /// Naive implementation.
        /// </summary>
        internal virtual void RefreshParent()
        {
            // If the tab has no RadTabControl ancestor, the refresh is skipped without an error.
            var parent = Parent<IRadTabControl>();
            if (parent != null)
            {
                parent.Refresh();
            }
        }

        #endregion Methods
    }
}
