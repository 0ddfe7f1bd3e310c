namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// String keys to identify RadRadialMenu elements.
    /// </summary>
    public static class RadialMenuElementNames
    {
        #region RadRadialMenu

        /// <summary>
        /// The name of the button that is pressed to open the RadialMenu.
        /// </summary>
        public const string CentralButonName = "PART_RadialButton";

        /// <summary>
        /// The name of the panel to host the RadialMenu items.
        /// </summary>
        public const string HoldingPanelName = "PART_RadialPanel";

        /// <summary>
        /// The name of the panel that hosts items for NavigationItems.
        /// </summary>
        public const string NavigationItemsPanelName = "NavigationItemsPanel";

        /// <summary>
        /// The name of the PathElement that is displayed when RadRadialMenuItem.Type is NavigationItem.
        /// </summary>
        public const string NavigationItemsPathName = "PART_PathElement";

        /// <summary>
        /// The name of the ArrowGlyph that is displayed when RadRadialMenuItem.Type is NavigationItem.
        /// </summary>
        public const string NavigationItemsArrowName = "PART_ArrowGlyph";

        /// <summary>
        /// The name of the panel that hosts items for SectorItems.
        /// </summary>
        public const string SectorItemsPanelName = "SectorItemsPanel";

        /// <summary>
        /// The name of the panel that hosts items for MenuItems.
        /// </summary>
        public const string MenuItemsPanelName = "MenuItemsPanel";

        /// <summary>
        /// The name of the panel that hosts RadRadialMenu for VisualStates.
        /// </summary>
        public const string VisualStatesItemsPanelName = "VisualStatesItemsPanel";

        /// <summary>
        /// The name of the ItemPresenters PathElement that is displayed when RadRadialMenu.IsSelected is True.
        /// </summary>
        public const string VisualStatesItemPresenterSelectedPathElement = "PART_SelectedPathElement";

        /// <summary>
        /// The name of the ItemPresenters PathElement that is displayed when the mouse cursor is over the RadRadialMenuItemPresenter.
        /// </summary>
        public const string VisualStatesItemPresenterPointerOverPathElement = "PART_MouseOverPathElement";

        /// <summary>
        /// The name of the ArrowGlyph that is displayed when RadRadialMenu.IsSelected is True or the mouse cursor is over the RadRadialMenuItem.
        /// </summary>
        public const string VisualStatesItemPresenterArrowName = "PART_ArrowElement";

        /// <summary>
        /// The name of the ArrowGlyph that is displayed when the mouse cursor is over the RadRadialMenuItem.
        /// </summary>
        public const string VisualStatesItemPresenterHoverArrowName = "PART_HoverArrowElement";

        /// <summary>
        /// The name of the RadRadialMenuItems outer ring background part.
        /// </summary>
        public const string OutterRingBackgroundName = "OutterRingBackground";

        /// <summary>
        /// The name of the RadRadialMenuItems inner ring background part.
        /// </summary>
        public const string InnerRingBackgroundName = "InnerRingBackground";

        /// <summary>
        /// The name of the RadRadialMenuItem icon presenter.
        /// </summary>
        public const string RadRadialMenuItemIconPresenterName = "IconPresenter";

        /// <summary>
        /// The name of the RadRadialMenuItem Header if one has been set.
        /// </summary>
        public const string RadRadialMenuItemHeaderName = "HeaderPresenter";
        #endregion
    }
}
