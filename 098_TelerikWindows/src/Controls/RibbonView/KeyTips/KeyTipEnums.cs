namespace Telerik.Windows.Controls.RibbonView.KeyTips
{
    /// <summary>
    /// The depth of a key tip: Level0 for the application button and quick-access items, Level1 for the tabs, then the
    /// groups and controls of the selected tab and the levels of open drop-downs; Empty for none.
    /// </summary>
    internal enum KeyTipLevel
    {
        Empty,
        Level0,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5
    }

    /// <summary>
    /// The kind of element a key tip stands on, which decides where the tip is placed.
    /// </summary>
    internal enum KeyTipType
    {
        Unknown,
        Ribbon,
        ApplicationMenu,
        Backstage,
        BackstageItem,
        QuickAccessItem,
        TabItem,
        RibbonGroup,
        GroupChrome,
        Gallery,
        LargeButton,
        MediumButton,
        SmallButton,
        Other
    }
}

namespace Telerik.Windows.Controls.RibbonView
{
    /// <summary>
    /// The key event on which the key tips of an element are shown.
    /// </summary>
    public enum ActivationMode
    {
        KeyUp,
        KeyDown,
        PreviewKeyDown
    }
}
