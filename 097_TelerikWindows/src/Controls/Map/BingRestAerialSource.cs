namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// The aerial imagery of the Bing Maps REST services.
    /// </summary>
    public class BingRestAerialSource : BingRestBaseMapSource
    {
        public BingRestAerialSource(string applicationId)
            : base(applicationId)
        {
        }
    }
}
