using ArtOfTest.Common.Surface;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// Model of the scroll menu's screen (ScrollToVisibleMain): records a scroll step of the menu's current XAML
    /// element (the element's top at the window's top, its bottom at the window's bottom, or scrolled in the
    /// virtualizing panel that holds it when it is not in view), then closes the menu. An element that is not a
    /// XAML element gets no step: the only scroll step there is is the XAML one.
    /// </summary>
    internal class ScrollToVisibleMainViewModel
    {
        private readonly IMenu _menuHost;

        public ScrollToVisibleMainViewModel(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        /// <summary>
        /// The virtualizing panel the menu's current element was found in when the screen was last shown.
        /// </summary>
        public FrameworkElement VirtualizationElement { get; private set; }

        /// <summary>
        /// The nearest virtualizing panel (a VirtualizingStackPanel or a panel derived from one) among the parents of
        /// the menu's current element; null when the element is not a XAML element or lies in none.
        /// </summary>
        public static FrameworkElement GetVirtualizationElement(IMenu menu)
        {
            if (menu == null || menu.CurrentElement == null)
                return null;

            FrameworkElement element = menu.CurrentElement.Element as FrameworkElement;
            return element == null ? null : element.Parent("VirtualizingStackPanel", true);
        }

        /// <summary>
        /// Reads the current element's virtualizing panel again: the screen is made once and shown for each element.
        /// </summary>
        public void RefreshContent()
        {
            VirtualizationElement = GetVirtualizationElement(_menuHost);
        }

        public void RecordScrollToTopDescriptor()
        {
            Record(ScrollToVisibleType.ElementTopAtWindowTop);
        }

        public void RecordScrollToBottomDescriptor()
        {
            Record(ScrollToVisibleType.ElementBottomAtWindowBottom);
        }

        /// <summary>
        /// Scrolls the element only when it is not in view, as its virtualizing panel would bring it in.
        /// </summary>
        public void RecordScrollInVirtualizingPanel()
        {
            Record(ScrollToVisibleType.ScrollIfNotVisibleForClick);
        }

        private void Record(ScrollToVisibleType scrollType)
        {
            FrameworkElement element = _menuHost.CurrentElement.Element as FrameworkElement;
            if (element != null)
            {
                _menuHost.Manager.TranslationManager.InvokeRecordDescriptors(
                    new SilverlightScrollToVisibleActionDescriptor(element, scrollType));
            }

            _menuHost.Exit();
        }
    }
}
