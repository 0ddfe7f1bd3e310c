namespace Telerik.Windows.Documents.UI
{
    public enum HyperlinkNavigationMode
    {
        CtrlClick
    }
}
