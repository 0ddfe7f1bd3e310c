namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class provides a helping methods for finding Menus on the page.
    /// </summary>
    public static class MenuConstants
    {
        /// <summary>
        /// This is the reserved metadata key used to save the menu in the Html.MetaData hashtable.
        /// </summary>
        public const string MenuKey = "RadMenu";

        /// <summary>
        /// This is the reserved metadata key used to save the menu items in the Html.MetaData hashtable.
        /// </summary>
        public const string MenuItemKey = "RadMenuItem";

        /// <summary>
        /// This is the reserved metadata key used to save the lightweight menu items in the Html.MetaData hashtable.
        /// </summary>
        public const string MenuLightItemKey = "LightMenuItem";

        /// <summary>
        /// This is the reserved metadata key used to save the mobile menu items in the Html.MetaData hashtable.
        /// </summary>
        public const string MenuMobileItemKey = "MobileMenuItem";

        /// <summary>
        /// This is the main CSS class for menu.
        /// </summary>
        public const string CssMenu = "RadMenu RadMenu";

        /// <summary>
        /// The css class used for context menus (displayed with contextMenus)
        /// </summary>
        public const string CssContextMenu = "RadMenu_Context RadMenu_";
        /// <summary>
        /// This is the main CSS class for menu item.
        /// </summary>
        public const string CssMenuItem = "rmItem";

        /// <summary>
        /// This is the main CSS class for menu link.
        /// </summary>
        public const string CssMenuLink = "rmLink";

        /// <summary>
        /// This is the main CSS class for menu text.
        /// </summary>
        public const string CssMenuText = "rmText";

        /// <summary>
        /// The CSS class applied when the item is in focus
        /// </summary>
        public const string CssMenuItemFocused = "rmFocused";

        /// <summary>
        /// This is the main CSS class for menu group. The menu group is the UL item embedded within rmItem
        /// </summary>
        public const string CssMenuGroup = "rmGroup";


        /// <summary>
        /// This is the main CSS class for menu group slide element.
        /// </summary>
        public const string CssMenuSlide = "rmSlide";

        /// <summary>
        /// This is the main CSS class for menu popup.
        /// </summary>
        public const string CssMenuPopup = "RadMenuPopup RadMenuPopup";


        /// <summary>
        /// CSS class of the expand toggle on an individual menu item.
        /// </summary>
        public const string CssMenuItemToggleButton = "rmToggle";
        

        /// <summary>
        /// CSS class of the toggle on the root level, as opposed to the per-item rmToggle.
        /// </summary>
        public const string CssMenuToggleButton = "rmRootToggle";

        /// <summary>
        /// CSS class marking a menu item that has child items.
        /// </summary>
        public const string CssMenuParentItem = "rmParentItem";

        /// <summary>
        /// CSS class of the image shown to the left of an item's text.
        /// </summary>
        public const string CssLeftImage = "rmLeftImage";

        /// <summary>
        /// CSS class of the top-level group, as opposed to nested rmGroup elements.
        /// </summary>
        public const string CssRootGroup = "rmRootGroup";

    }

    /// <summary>
    /// Menu item rendering modes
    /// </summary>
    public enum MenuItemType
    {
        /// <summary>
        /// Multilevel Mobile Vertical Menu
        /// </summary>
        Mobile,
        /// <summary>
        /// Multilevel Horizontal/Vertical Menu 
        /// </summary>
        Lightweight,
        /// <summary>
        /// Multilevel Horizontal/Vertical Menu with Animation
        /// </summary>        
        Classic
    }

    /// <summary>
    /// Menu orientation type
    /// </summary>
    public enum MenuOrientationType
    {
        /// <summary>
        /// Horizontal
        /// </summary>
        Horizontal,
        /// <summary>
        /// Vertical
        /// </summary>
        Vertical

    }
}
