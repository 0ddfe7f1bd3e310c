/*
 * An overlay surface that hides or restores the "Scroll Element" entry of the element menu,
 * depending on whether a virtualization target can be found for the current element.
 */
using System.Collections.Generic;


using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Surface;

using ArtOfTest.WebAii.Design.UI.MenuApplications;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Surface used for overlay in xaml and customWeb
    /// </summary>
    internal class WpfOverlaySurface : WebOverlaySurface
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WpfOverlaySurface"/> class.
        /// </summary>
        internal WpfOverlaySurface(IRecordingManager manager, List<IMenuApplication> apps, UserSettings settings,
            DeltaPosition deltaPosition, bool coverFullScreen)
            : base(manager, apps, settings, deltaPosition, coverFullScreen)
        {
        }

        public override void UpdateElementMenu()
        {
            var targetElement = ScrollToVisibleMainViewModel.GetVirtualizationElement(ElementMenu);
            // When no target exists, the entry's index is saved and the entry is removed; breaking
            // right after Remove stops the loop before it enumerates the changed collection. When
            // a target exists, the loop stops and the saved entry is put back at its old index, so
            // [A, Scroll, B] becomes [A, B] and later [A, Scroll, B] again.
            foreach (MenuAppImage app in ElementMenu.MenuRoot.Children)
            {
                if (app.MenuApplication.DisplayName != "Scroll Element") 
                    continue;

                if (targetElement != null)
                    break;

                _scrollMenu = app;
                _menuIndex = ElementMenu.MenuRoot.Children.IndexOf(app);
                ElementMenu.MenuRoot.Children.Remove(app);
                break;
            }

            if (_scrollMenu != null && targetElement != null && !ElementMenu.MenuRoot.Children.Contains(_scrollMenu))
            {
                ElementMenu.MenuRoot.Children.Insert(_menuIndex, _scrollMenu);
            }
        }

        

        private MenuAppImage _scrollMenu;
        private int _menuIndex = -1;
    }
}
