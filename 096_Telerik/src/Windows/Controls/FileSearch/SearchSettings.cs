/*
 * Holds the tunable values for a search: the timer's polling interval in milliseconds, how many
 * results make one reported chunk, and whether only folders are searched. The defaults are 200 ms,
 * 30 items and a file search.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    public class SearchSettings
    {
        private const double DefaultTimerInterval = 200;

        private const int DefaultChunkItemsCount = 30;

        private const bool DefaultIsFolderSearch = false;

        public SearchSettings(double searchTimerInterval = DefaultTimerInterval, int chunkItemsCount = DefaultChunkItemsCount, bool isFolderSearch = DefaultIsFolderSearch)
        {
            this.SearchTimerInterval = searchTimerInterval;
            this.ResultsChunkItemsCount = chunkItemsCount;
            this.IsFolderSearch = isFolderSearch;
        }

        public double SearchTimerInterval { get;set; }

        public int ResultsChunkItemsCount { get; set; }

        public bool IsFolderSearch { get; set; }
    }
}
