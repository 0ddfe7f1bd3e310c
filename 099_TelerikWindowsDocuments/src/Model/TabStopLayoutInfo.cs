namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The tab stop that a tab in a line goes to, as the paragraph's layout found it.
    /// </summary>
    public class TabStopLayoutInfo
    {
        public TabStopLayoutInfo(TabStop tabStop)
        {
            this.TabStop = tabStop;
        }

        public TabStop TabStop { get; private set; }
    }
}
