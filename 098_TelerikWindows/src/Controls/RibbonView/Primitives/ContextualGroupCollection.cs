namespace Telerik.Windows.Controls.RibbonView.Primitives
{
    using System.Windows;

    /// <summary>
    /// ContextualGroupCollection class.
    /// </summary>
    public class ContextualGroupCollection : FreezableCollection<RadRibbonContextualGroup>
    {
    }
}
