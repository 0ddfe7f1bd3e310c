/*
 * Wraps a single WPF tab item so tests can read its selection, break and hover flags through
 * automation properties and get its header text. Click performs a user click and then asks the
 * nearest ancestor tab control to refresh, so the parent's view catches up with the selection
 * change the click may cause.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTabItem : ContentControl, IRadTabItem
    {
        #region Fields

        private static AutomationProperty isSelectedProperty = new AutomationProperty("IsSelected", typeof(Boolean));
        private static AutomationProperty isBreakProperty = new AutomationProperty("IsBreak", typeof(Boolean));
        private static AutomationProperty isMouseOverProperty = new AutomationProperty("IsMouseOver", typeof(Boolean));

        #endregion

        public RadTabItem()
            : base()
        {
        }

        #region Public => Properties

        /// <summary>
        /// Reads the text of the "HeaderElement" part and returns an empty string rather than null
        /// when that part cannot be found.
        /// </summary>
        public string ItemText
        {
            get
            {
                FrameworkElement el = HeaderContentPresenter;
                if (el == null)
                    return String.Empty;
                return el.Text;
            }
        }

        /// <summary>
        /// Returns the inherited AbsoluteSiblingTagIndex value rather than an automation property.
        /// </summary>
        public int ItemIndex
        {
            get
            {
                return this.AbsoluteSiblingTagIndex;
            }
        }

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

        public bool IsBreak
        {
            get
            {
                return (bool) GetProperty(isBreakProperty);
            }
            set
            {
                SetProperty(isBreakProperty, value);
            }
        }

        /// <summary>
        /// Read-only: there is no setter, unlike IsSelected and IsBreak.
        /// </summary>
        public bool IsMouseOver
        {
            get
            {
                return (bool)GetProperty(isMouseOverProperty);
            }
        }

        public FrameworkElement HeaderContentPresenter
        {
            get
            {
                return Find.ByName("HeaderElement");
            }
        }

        #endregion

        #region Public => Methods

        /// <summary>
        /// Refreshes the parent only after the click, so the parent re-reads its state once the
        /// click has had a chance to change the selection.
        /// </summary>
        public virtual void Click()
        {
            User.Click();
            RefreshParent();
        }

        #endregion

        #region Internal => Methods

        /// <summary>
        /// Looks up the nearest ancestor that implements IRadTabControl; when there is none,
        /// nothing is refreshed.
        /// </summary>
        internal virtual void RefreshParent()
        {
            IRadTabControl parent = base.Parent<IRadTabControl>();
            if(parent != null)
                parent.Refresh();
        }

        #endregion
    }
}
