namespace Telerik.Windows.Controls.DataVisualization.Map.BingRest
{
    /// <summary>
    /// A question to the location service: a place or address in free text.
    /// </summary>
    public class BingRestSearchLocationRequest : BingRestRequestBase
    {
        public BingRestSearchLocationRequest()
        {
            this.SearchLocationOptions = new BingRestSearchLocationOptions();
        }

        public string Query { get; set; }

        public BingRestSearchLocationOptions SearchLocationOptions { get; set; }
    }
}
