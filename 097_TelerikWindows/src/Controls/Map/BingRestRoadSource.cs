namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// The road imagery of the Bing Maps REST services.
    /// </summary>
    public class BingRestRoadSource : BingRestBaseMapSource
    {
        public BingRestRoadSource(string applicationId)
            : base(applicationId)
        {
        }
    }
}
