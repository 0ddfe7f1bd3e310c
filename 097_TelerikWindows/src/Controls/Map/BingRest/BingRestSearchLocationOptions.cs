namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    /// <summary>
    /// How many locations a search gives at most, and whether the answer tells how the query was read.
    /// </summary>
    public class BingRestSearchLocationOptions
    {
        public BingRestSearchLocationOptions()
        {
            this.Count = 5;
        }

        public int Count { get; set; }

        public bool? QueryParse { get; set; }
    }
}
